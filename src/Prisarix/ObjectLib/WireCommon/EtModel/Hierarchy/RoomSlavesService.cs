/*
 * Builds the room level of the tree. It creates one item for each room contour in the model's net,
 * sorted by the given comparison or by the default order. An item for slaves outside any room is
 * appended last only if it has any slaves. After the room items are made, the model binds devices
 * to rooms. It also tells equipment apart from vertical traces and stands.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using System;
using System.Linq;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Common.Nets;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy
{
    internal static class RoomSlavesService
	{
		/// <summary>
		/// Элементы с комнатами.
		/// </summary>
		/// <param name="modelNet">Модель.</param>
		/// <param name="comparison">Способ сравнения комнат для порядка сортировки.</param>
		/// <exception cref="ArgumentNullException">Модель равна null.</exception>
		/// <returns>Элекменты с комнатами.</returns>
		[NotNull]
		public static List<RoomContourItem> GetRoomCircleItems(
			[NotNull] EtModelNet modelNet,
			[CanBeNull] Comparison<RoomContour>? comparison = null)
		{
			Guard.ThrowIf.Argument.IsNull(modelNet, nameof(modelNet));
			// The item for slaves outside rooms is built before the room items and before
			// BindRoomDevices runs.
			RoomContourItem withoutRoomItem = GetWithoutRoomItem(modelNet);
			List<RoomContour> rooms = GetRooms(modelNet);
			List<RoomContourItem> roomItems = BuildRoomContourItems(modelNet, rooms, comparison);
			modelNet.BindRoomDevices();
			// The item for slaves outside rooms is added only when it is not empty, and it always
			// comes after the rooms.
			if (withoutRoomItem.ContourSlaves != null && withoutRoomItem.ContourSlaves.Count != 0)
			{
				roomItems.Add(withoutRoomItem);
			}
			return roomItems;
		}

		/// <summary>
		/// Является ли равсеивающим элементом.
		/// </summary>
		public static bool IsEquipment([NotNull] IRoomSlave slave)
		{
			Guard.ThrowIf.Argument.IsNull(slave, nameof(slave));
			// Vertical traces and vertical stands are not equipment, and any other slave is.
			return !(slave is ScsVericalTrace || slave is ScsVerticalStand);
		}

		/// <summary>
		/// Элементы вне комнат.
		/// </summary>
		[NotNull]
		public static RoomContourItem GetWithoutRoomItem([NotNull] EtModelNet modelNet)
		{
            RoomContourItem item = modelNet.CreateRoomContourItem(null);
			item.Text = WireCommonLocalizationDictionary.HeaderWithoutRoom.GetLocalizedString();
			foreach (INode node in modelNet.AcadNet.Nodes)
			{
                // A slave counts as outside any room only if it has a category, has no parent
                // object and has no containing RoomContour.
                if (node is IRoomSlave slave && slave.Category != null && slave.ParentObject == null && slave.GetContour<RoomContour>() == null)
				{
					item.ContourSlaves?.Add(modelNet.CreateContourSlaveItem(slave));
				}
			}
			// Each slave is cast to IComparable, so every slave listed here must implement it or
			// the sort throws.
			item.Sort<ContourSlaveItem>((x,y) => ((IComparable)(x.ContourSlave)).CompareTo(y.ContourSlave));
			return item;
		}

		/// <summary>
		/// Список комнат
		/// </summary>
		private static List<RoomContour> GetRooms(EtModelNet modelNet)
		{
			return ((modelNet.AcadNet.Nodes.OfType<RoomContour>())).ToList();
		}

		/// <summary>
		/// Элементы комнат
		/// </summary>
		private static List<RoomContourItem> BuildRoomContourItems(EtModelNet modelNet, IList<RoomContour> rooms, Comparison<RoomContour>? comparison = null)
		{
			if (comparison == null)
			{
				// Sorts the given list in place, so the caller's list is reordered.
				rooms
				   .InsertionSort();
			}
			else
			{
				rooms.InsertionSort(comparison);
			}
			// One item is created per room, in sorted order.
			return rooms.Select(modelNet.CreateRoomContourItem).ToList();
		}
	}
}
