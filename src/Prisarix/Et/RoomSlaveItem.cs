/*
 * Represents one device inside a room in the tree. Build copies the device's category, caption and
 * colour, subscribes to the device's change and structure-change events, and, for devices that
 * expose ports, adds one child item per port, made by the object model. A plain change refreshes
 * the caption and colour; a structure change discards the children and rebuilds the ports. Free
 * detaches both handlers, and port items call OnObjectChanged on their parent when a port changes.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    /// <summary>
    /// Описывает обозреваемый объект - устройство в помещении
    /// </summary>
    internal class RoomSlaveItem : ItemComposite
    {
        #region Поля

        /// <summary>
        /// Both handler fields hold the exact delegates attached in Init, so Free can remove them.
        /// </summary>
        [CanBeNull]
        private EventHandler? _objectChanged;

        [CanBeNull]
        private EventHandler? _objectStructChanged;

        #endregion

        #region Конструктор

        /// <summary>Конструктор</summary>
        public RoomSlaveItem(IRoomSlave roomSlave)
        {
            RoomSlave = roomSlave;
        }

        #endregion

        #region Методы

        /// <summary>Построить дерево обозревателя</summary>
        public void Build()
        {
            Category = RoomSlave.Category;
            SetText();
            SetTextColor();
            Init();
            if (RoomSlave is IRoomSlavePortsProvider portsProvider)
                BuildPorts(portsProvider);
        }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> { RoomSlave.Image };

        private void SetText()
        {
            // The caption is the device name, or empty when that is null, with the database name
            // appended in brackets when present. For example, name "A1" with database name "K2"
            // gives "A1 [K2]".
            Text = RoomSlave.SlaveName ?? "";
            if (!string.IsNullOrEmpty(RoomSlave.SlaveDbName))
                Text += " [" + RoomSlave.SlaveDbName + "]";
        }

        private void BuildPorts(IRoomSlavePortsProvider portsProvider)
        {
            foreach (IAcadObject port in portsProvider.Ports)
            {
                RoomSlavePortItem portItem = EtModelNet.CreateRoomSlavePortItem(port);
                Children.Add(portItem);
            }
        }

        private void Init()
        {
            var acadObject = RoomSlave;
            // With no device, nothing is subscribed and both handler fields stay null.
            if (acadObject is null)
                return;
            _objectChanged = OnObjectChanged;
            acadObject.ObjectChanged += _objectChanged;
            _objectStructChanged = OnAcadObjectStructChanged;
            acadObject.ObjectStructChanged += _objectStructChanged;
        }

        private void OnAcadObjectStructChanged(object? sender, EventArgs e)
        {
            // In this class, children are only ever added as port items, so clearing and re-adding
            // them reflects the device's new set of ports.
            Children.Clear();
            if (RoomSlave is IRoomSlavePortsProvider portsProvider)
                BuildPorts(portsProvider);
        }

        /// <summary>Обработчик события изменения объекта</summary>
        public void OnObjectChanged(object? sender, EventArgs e)
        {
            // This method is public because a port item forwards its own changes here.
            SetText();
            SetTextColor();
        }

        private void SetTextColor()
        {
            TextColor = RoomSlave.TextColor;
        }

        /// <summary>Освобождение ресурсов</summary>
        public void Free()
        {
            var roomSlave = RoomSlave;
            if (roomSlave is null)
                return;
            roomSlave.ObjectChanged -= _objectChanged;
            roomSlave.ObjectStructChanged -= _objectStructChanged;
        }

        #endregion

        #region Свойства

        /// <summary>Устройство</summary>
        public IRoomSlave RoomSlave { get; }

        /// <summary>Объектная модель</summary>
        public EtModelNet EtModelNet { get; set; }

        /// <inheritdoc />
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var ctxtMenu = new List<ContextMenuCommandItem>();
            // The command appears only when the model supplies a plan callback and the device is
            // an AcadNode, which the callback's node list takes.
            if (EtModelNet.ShowObjectsOnPlan != null && RoomSlave is AcadNode acadNode)
            {
                ContextMenuCommandItem cmdShowOnPlan = new ContextMenuCommandItem(
                    "_showOnPlan",
                    LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ShowOnPlan))
                {
                    ClickDelegate = _ => EtModelNet.ShowObjectsOnPlan(new List<IAcadNode> {acadNode}),
                    Image = ObjectLib.WireCommon.Db.Images.DevicePlacement
                };
                ctxtMenu.Add(cmdShowOnPlan);
            }

            return ctxtMenu;
        }

        #endregion
    }
}
