/*
 * Keeps one lighting setting per room, keyed by the room's AcId in a sorted dictionary, and
 * remembers a "last" setting in _last. A room seen for the first time inherits that last setting
 * instead of using its own data. SetSettings registers a room or makes its stored record the last
 * one. EditSetting overwrites a registered room's record from its room data, and Reset forgets
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.SCS;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Acad;

namespace Prisarix.Electrica.Calc
{
    internal sealed class LightCalcSettings
    {
        /// <summary>
        /// One RecSetting per room id. Entries are added only by NewRecord and removed only by
        /// Reset.
        /// </summary>
        readonly IDictionary<GlobalId,RecSetting> _dic = new SortedDictionary<GlobalId, RecSetting>();

        public void SetSettings(RoomContour room, ElLumRoomData roomData)
        {
            RecSetting value;

            // For a known room the stored record becomes _last, but roomData is not updated from
            // it.
            if (!_dic.TryGetValue(room.AcId, out value))
            {
                NewRecord(room, roomData);
                return;
            }
            _last = value;
        }

        /// <summary>
        /// The setting that NewRecord copies into the next unregistered room. It is null at start
        /// and after Reset.
        /// </summary>
        RecSetting _last;

        /// <summary>
        /// Throws for a room that SetSettings has not registered, so SetSettings must run first for
        /// each room.
        /// </summary>
        public void EditSetting(RoomContour room, ElLumRoomData roomData)
        {
            if (!_dic.ContainsKey(room.AcId))
            {
                throw new Exception("Unknown room");
            }
            RecSetting recordSet = _dic[room.AcId];

            // Mutates the stored record in place and makes it the one that later new rooms
            // inherit.
            recordSet.LumLtCalcMode = roomData.LumRoomData.CalcMode;
            recordSet.Lighting = roomData.Lighting;
            _last = recordSet;
        }

        private void NewRecord( RoomContour room, ElLumRoomData roomData)                           
        {
            RecSetting recordSet = new RecSetting();

            // Once a last setting exists, the new room takes its Lighting and mode, and its
            // roomData.Lighting is overwritten. _last itself stays unchanged in this branch.
            if (_last != null)
            {
                recordSet.Lighting = _last.Lighting;
                recordSet.LumLtCalcMode = _last.LumLtCalcMode;
                roomData.Lighting = _last.Lighting;
            }
            else
            {
                // The first room after construction or Reset keeps its own data, and its record
                // becomes _last.
                recordSet.Lighting = roomData.Lighting;
                recordSet.LumLtCalcMode = roomData.LumRoomData.CalcMode;
                _last = recordSet;
            }
            // Reached only after TryGetValue has failed, so Add never meets a duplicate key here.
            _dic.Add(room.AcId, recordSet);
        }

        /// <summary>
        /// Defaults are the Standard mode and a fresh DbElLighting.
        /// </summary>
        internal class RecSetting
        {
            public ElLumLtCalcMode LumLtCalcMode { get; set; } = ElLumLtCalcMode.Standard;

            public DbElLighting Lighting { get; set; } = new DbElLighting();
        }

        /// <summary>
        /// Clearing _last too means the next new room starts from its own room data again.
        /// </summary>
        public void Reset() 
        {
            _dic.Clear();
            _last = null;
        }
    }
}
