/*
 * Wraps a CAD node that holds named blocks, each with named data text fields, and reads or writes
 * those fields through a data-access object. Every call opens its own data access and disposes it
 * before returning. Reads go straight to the block element. A successful write also records the
 * value in FramePropertyValuesCache, so value lists offered elsewhere include it. Data builds a
 * new dictionary on every access by listing block names and then each block's field names, so each
 * read repeats all the native calls.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Frame;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Objects
{
    [Serializable]
    [UgoType(111, Text = CadToolwareLocalizationDictionary.БлокСПараметрами, Version = Version)]
    public class AcadBlockObject : AcadNode
    {
        public const int Version = 3;

        public AcadBlockObject(IAcadNet net) : base(net) { }

        protected override string GetTooltipString() => string.Format(CadToolwareLocalizationDictionary.БлокСПараметрами.GetLocalizedString());

        /// <summary>
        /// Получить список имен блоков
        /// </summary>
        public string[] GetBlocksNames()
        {
            using var objData = GetDataAccess();
            string[] names = objData.WoBlockElement.GetBlockNames();
            return names;
        }

        /// <summary>
        /// Получить строки текстов данных блока
        /// </summary>
        public string[] GetBlockDataTexts(string blockName)
        {
            using var objData = GetDataAccess();
            objData.WoBlockElement.GetBlockDataTexts(blockName, out string[] texts);
            return texts;
        }

        /// <summary>
        /// Возвращает, получилось ли задать значение
        /// </summary>
        public bool SetBlockDataText(string blockName, string name, string value)
        {
            // The flag is set inside the using block and the cache is updated after it, so the
            // data access is already disposed when the cache is touched. Any result other than Ok
            // caches nothing and returns false. Values are cached under the field name alone, so
            // fields with the same name in different blocks share one list.
            bool isSet = false;
            using (var objData = GetDataAccess())
                if (objData.WoBlockElement.SetBlockDataText(blockName, name, value) == Prisarix.Acad.ErrCode.Ok)
                    isSet = true;

            if (isSet)
                FramePropertyValuesCache.Add(name, value);

            return isSet;
        }

        public string GetBlockDataText(string blockName, string name)
        {
            using var objData = GetDataAccess();
            objData.WoBlockElement.GetBlockDataText(blockName, name, out string text);
            return text;
        }

        /// <summary>
        /// Получить центр блока
        /// </summary>
        /// <returns>Центр блока</returns>
        public Point3d? Center
        {
            get
            {
                var point = new Point3d();
                using var objData = GetDataAccess();

                // Any error code other than Ok gives null rather than a default point.
                return objData.WoBlockElement.GetCenter(out point) == Prisarix.Acad.ErrCode.Ok
                    ? (Point3d?)point
                    : null;
            }
        }

        public Dictionary<BlockObjectRecordKey, BlockObjectRecord> Data => GetRecords();

        /// <summary>
        /// Each pair of block name and field name becomes one record bound to this object. TryAdd
        /// keeps the first record when a key compares equal to one already added and skips the
        /// later one. With no blocks, the result is an empty dictionary.
        /// </summary>
        private Dictionary<BlockObjectRecordKey, BlockObjectRecord> GetRecords()
        {
            var records = new Dictionary<BlockObjectRecordKey, BlockObjectRecord>();
            var blockNames = GetBlocksNames();
            foreach (var blockName in blockNames)
            {
                var blockDataTexts = GetBlockDataTexts(blockName);
                foreach (var blockDataText in blockDataTexts)
                {
                    var blockObjectRecord = new BlockObjectRecord(blockName, blockDataText, this);
                    var key = new BlockObjectRecordKey(blockName, blockDataText);

                    records.TryAdd(key, blockObjectRecord);
                }
            }

            return records;
        }
    }
}
