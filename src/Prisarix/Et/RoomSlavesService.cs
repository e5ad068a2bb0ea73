/*
 * Builds the room level of the tree from the CAD model's nodes. Room contours are sorted and
 * turned into room items by the object model, and devices that lie in no room are gathered into
 * one extra item with a null contour. GetRoomCircleItems returns the rooms, followed by that extra
 * item when it has devices. CreateBuildingsItem only creates room items for the side effects of
 * doing so.
 */
using Prisarix.Acad;
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    /// <summary>
    /// Сервис выгрузки в дерево разделов абонентов
    /// </summary>
    // ReSharper disable InconsistentNaming
    internal static class RoomSlavesService
    {
        #region Построение элементов модели

        /// <summary>Получить список целей построения помещения</summary>
        public static List<RoomContourItem> GetRoomCircleItems([NotNull] EtModelNet modelNet,[CanBeNull] Comparison<RoomContour>? comparison = default)
        {
            var withoutRoom = GetWithoutRoomItem(modelNet);
            var rooms = modelNet.AcadNet.Nodes.OfType<RoomContour>().Select(node => node).ToList();
            if (comparison is null)
                rooms.InsertionSort();
            else
                rooms.InsertionSort(comparison);

            var items = rooms.Select(modelNet.CreateRoomContourItem).ToList();

            // The no-room item is appended last, and only when at least one device belongs to no
            // room.
            if (withoutRoom.RoomSlaves.Count != 0)
            {
                items.Add(withoutRoom);
            }

            return items;
        }

        /// <summary>Получить узлы без помещения</summary>
        public static RoomContourItem GetWithoutRoomItem(EtModelNet modelNet)
        {
            var item = modelNet.CreateRoomContourItem(default);

            item.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Absence);
            // A device lands here when it has a category, no parent object and no enclosing room
            // contour.
            foreach (var roomSlave in from node in modelNet.AcadNet.Nodes.OfType<IRoomSlave>()
                where node.Category != null && node.ParentObject is null && node.GetContour<RoomContour>() is null
                select node)
            {
                item.RoomSlaves.Add(modelNet.CreateRoomSlaveItem(roomSlave));
            }

            // The sort casts each device to IComparable, so every device collected here must
            // implement it or the cast throws.
            item.Sort<RoomSlaveItem>((x, y) => ((IComparable) x.RoomSlave).CompareTo(y.RoomSlave));
            return item;
        }

        /// <summary>Создать разделы зданий</summary>
        public static void CreateBuildingsItem(EtModelNet modelNet)
        {
            var rooms = modelNet.AcadNet.Nodes.OfType<RoomContour>().Select(node => node).ToList();
            rooms.InsertionSort();
            foreach (var room in rooms)
            {
                // The returned items are not stored here; the call is made for what
                // CreateRoomContourItem does with them.
                modelNet.CreateRoomContourItem(room);
            }
        }
        #endregion
    }
}
