/*
 * Represents one room contour in the tree or, when built with no contour, the bucket for devices
 * that lie in no room. Build sets the caption and tooltip, subscribes to the contour's change
 * event and lists its devices as child items made by the object model; Free removes that
 * subscription. On a change, the item renames itself and moves under another floor when the
 * contour's building or floor no longer matches its position. The object model must be set before
 * Build, because device items come from it.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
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
    /// Описывает обозреваемый объект - помещение
    /// </summary>
    internal class RoomContourItem : ItemComposite
    {
        #region Поля

        [CanBeNull]
        private readonly RoomContour _roomContour;

        /// <summary>
        /// Keeps the delegate that Init attaches, so Free can detach it; it stays null until Build
        /// runs for a real contour.
        /// </summary>
        [CanBeNull]
        private EventHandler? _objectChanged;

        #endregion

        #region Конструктор

        /// <inheritdoc />
        protected override IItemCollection<IItem> CreateItemCollection() => new ItemCollection<RoomSlaveItem>(this);

        /// <summary>Конструктор</summary>
        public RoomContourItem([CanBeNull] RoomContour room)
        {
            _roomContour = room;
            IsCategorized = true;
            if (_roomContour is null)
            {
                // The no-room bucket gets the localized absence text as its description here,
                // because Build stops at its null check for it.
                Description = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Absence);
            }
        }

        #endregion

        #region Реализация IItem

        /// <inheritdoc />
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var ctxtMenu = new List<ContextMenuCommandItem>();
            if (_roomContour is null)
                return ctxtMenu;
            // The show-on-plan command is offered only when the model provides a plan callback,
            // and the closure passes just this contour.
            if (EtModelNet.ShowObjectsOnPlan != null)
            {
                ContextMenuCommandItem cmdShowOnPlan = new ContextMenuCommandItem(
                    "_showOnPlan",
                    LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ShowOnPlan))
                {
                    ClickDelegate = _ => EtModelNet.ShowObjectsOnPlan(new List<IAcadNode> {_roomContour}),
                    Image = ObjectLib.WireCommon.Db.Images.DevicePlacement
                };
                ctxtMenu.Add(cmdShowOnPlan);
            }

            return ctxtMenu;
        }

        #endregion

        #region Методы

        /// <summary>Построение дерева</summary>
        public void Build()
        {
            if (_roomContour is null)
                return;
            Description = string.Format(
                LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ToolTipRoomSlave),
                Environment.NewLine,
                _roomContour.TitleName);
            Text = _roomContour.TitleName;
            Init();
            BuildDevices();
        }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => _roomContour is null ? new List<Enum>() : new List<Enum> { _roomContour.Image };

        /// <summary>Построить дереово устройств</summary>
        public void BuildDevices()
        {
            // Rebuilds from scratch. Existing device items are dropped, InsertionSort is applied
            // to the contour's area objects, and only those that are IRoomSlave with a non-null
            // Category become children, in the resulting order.
            RoomSlaves.Clear();
            ((IAreaContour) _roomContour).AreaObjects.InsertionSort();
            foreach (IAreaObject roomChild in ((IAreaContour) _roomContour).AreaObjects)
            {
                if (!(roomChild is IRoomSlave roomSlave))
                    continue;
                if (roomSlave.Category == null)
                    continue;
                RoomSlaveItem item = EtModelNet.CreateRoomSlaveItem(roomSlave);
                RoomSlaves.Add(item);
            }
        }

        private void Init()
        {
            _objectChanged = OnRoomChanged;
            _roomContour.ObjectChanged += _objectChanged;
        }

        private void OnRoomChanged(object? sender, EventArgs e)
        {
            Text = _roomContour.TitleName;

            // Without an object model, only the caption is refreshed and no re-parenting is
            // attempted.
            if (EtModelNet != null)
            {
                if (Building is not null && Building.BuildingIndex != _roomContour.BuildingIndex)
                {
                    // When the building changes, the item leaves its current parent and the model
                    // resolves the floor from the contour's new building and floor numbers.
                    Parent?.Children.Remove(this);
                    var floor = EtModelNet.GetFloorItem(_roomContour.BuildingIndex, _roomContour.RoomFloor);
                    Parent = floor;
                }
                else if (Building is not null && Floor is not null && _roomContour.RoomFloor != Floor.FloorIndex)
                {
                    // In the same building but on another floor, the model resolves the floor
                    // within the current building and the item is re-parented there. For example,
                    // a room under floor 2 whose contour now reports floor 3 moves under floor 3's
                    // item.
                    var floor = EtModelNet.GetFloorItem(Building, _roomContour.RoomFloor);
                    Parent = floor;
                }    
            }
        }

        /// <summary>Освобождение ресурсов</summary>
        public void Free()
        {
            // Only Init sets _objectChanged, and it runs after Build's null check, so a non-null
            // handler means the contour is non-null too.
            if (_objectChanged != null)
                _roomContour.ObjectChanged -= _objectChanged;
        }

        #endregion

        #region Свойства

        /// <summary>Контур помещения</summary>
        [CanBeNull]
        public RoomContour RoomContour => _roomContour;

        /// <summary>Устройства помещения</summary>
        public ItemCollection<RoomSlaveItem> RoomSlaves => Children as ItemCollection<RoomSlaveItem>;

        /// <summary>Объектная модель</summary>
        public EtModelNet EtModelNet { get; set; }
        /// <summary>Этаж</summary>
        public FloorItem? Floor => Parent as FloorItem;

        /// <summary>Родительский элемент</summary>
        public BuildingItem? Building => Floor?.Building;

        #endregion
    }
}
