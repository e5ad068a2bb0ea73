/*
 * Represents one port of a room device as a leaf in the tree. Build sets the caption and
 * subscribes to the port's change event. Each change refreshes the port's caption and then the
 * owning device item's caption and colour. Free removes the subscription.
 */
using System;
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

// ReSharper disable once CheckNamespace

namespace Prisarix.Et
{
    /// <summary>
    /// Описывает обозреваемый объект - порт в помещениии
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class RoomSlavePortItem : Item
    {
        #region Поля

        private EventHandler _objectChanged;

        #endregion

        #region Конструктор

        /// <summary>Конструктор</summary>
        public RoomSlavePortItem(IAcadObject roomSlavePort)
        {
            RoomSlavePort = roomSlavePort;
        }

        #endregion

        #region Методы

        /// <summary>Построить дерево обозревателя</summary>
        public void Build()
        {
            SetText();
            _objectChanged = OnAcadObjectChanged;
            RoomSlavePort.ObjectChanged += _objectChanged;
        }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> { RoomSlavePort.Image };

        private void SetText()
        {
            // A port that is IPortSlave shows its slave name and colour; any other object shows
            // its title and keeps the current colour.
            if (RoomSlavePort is IPortSlave portSlave)
            {
                TextColor = portSlave.TextColor;
                Text = portSlave.SlaveName;
            }
            else
                Text = RoomSlavePort.TitleName;
        }

        private void OnAcadObjectChanged(object sender, EventArgs e)
        {
            SetText();
            // Forwarding the change to the parent RoomSlaveItem keeps that item's caption and
            // colour in step whenever one of its ports changes.
            if (Parent is RoomSlaveItem item)
            {
                item.OnObjectChanged(sender, e);
            }
        }

        /// <summary>Освобождение ресурсов</summary>
        public void Free()
        {
            RoomSlavePort.ObjectChanged -= _objectChanged;
        }

        #endregion

        #region Свойства

        /// <summary>Порт</summary>
        public IAcadObject RoomSlavePort { get; set; }
        #endregion
    }
}
