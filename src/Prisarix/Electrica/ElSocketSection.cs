/*
 * Acts as a port on a master object that groups socket slaves. Each ElLoadingEq passed through
 * IPort contributes its ElSocketSlave child to the slave list, and removal detaches that same
 * child again. Slaves is rebuilt from SlaveList on every read and keeps only references that
 * resolve to IPortSlave. Highlight info marks the owning parent yellow, the parents of this port's
 * slaves green, and the parents of slaves on sibling ports of the same master yellow-green.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
    [UgoType(3059, Text = ElsLocalizationDictionary.ElSocketSectionText, Version = 3)]
    public sealed class ElSocketSection : AcadData, IStructureCompose, IPort
    {
        public const int Version = 3;

        //--------------------------------------
        //   Конструктор класса
        //--------------------------------------

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ElSocketSection(IAcadNet net)
            : base(net)
        {
            // The section is built as the master side of the master/slave link, and slaves are
            // attached later through IPort.AddSlave.
            IsMaster = true;
            IsSlave = false;
            // Both the port name and OutLabel return this localized title.
            TitleName = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.ElSocketSectionMasterName);
        }


        /// <summary>
        /// Индекс иконки объекта.
        /// </summary>
        public override Enum Image
        {
            get => ElectricaImages.SocketSection;
        }

        #region IStructureCompose Members

        /// <summary>
        /// Structure editing may move this section up or down but may not add children to it or
        /// remove them through it.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => false;

        bool IStructureCompose.IsCanRemoveObj => false;

        bool IStructureCompose.IsCanUpObj => true;

        bool IStructureCompose.IsCanDownObj => true;

        /// <summary>
        /// Блоки соединения
        /// </summary>
        List<IPortSlave> IPort.Slaves => SlaveList.Select(slaveRef => slaveRef.RefObject).OfType<IPortSlave>().ToList();


        /// <summary>
        /// Название порта
        /// </summary>
        string IPort.GetPortName()
        {
            return TitleName;
        }


        /// <summary>
        /// Добавление блоков соединений
        /// </summary>
        /// <param name="slaveList">Список подчиненных объектов для включения в состав порта.</param>
        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
            foreach (var slave in slaveList)
            {
                // Objects that are not ElLoadingEq, or that have no ElSocketSlave child, are
                // skipped without error. For example, three loads where one lacks the child add
                // two slaves.
                ElSocketSlave socketSlave = (slave as ElLoadingEq)?.GetChild<ElSocketSlave>();
                if (socketSlave != null)
                {
                    AddSlave(socketSlave);
                }
            }
        }


        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
            foreach (var acadObject in objList)
            {
                // Mirrors AddSlave, so only the ElSocketSlave child of an ElLoadingEq is detached
                // and all other objects are ignored.
                ElSocketSlave socketSlave = (acadObject as ElLoadingEq)?.GetChild<ElSocketSlave>();
                if (socketSlave != null)
                {
                    RemoveSlave(socketSlave);
                }
            }
        }


        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            ConnectHighlightInfo hi = new ConnectHighlightInfo();

            // ParentObject must be set, because its AcId is read directly and the owning object is
            // always marked yellow.
            hi.YellowObjects.Add(ParentObject.AcId);

            // Each slave is cast to IAcadObject, and the id of its parent is marked green rather
            // than the slave's own id.
            foreach (var s in ((IPort)this).Slaves)
            {
                GlobalId id = ((IAcadObject)s).ParentObject.AcId;
                hi.GreenObjects.Add(id);
            }

            // Without an IPortMaster parent there are no sibling ports to inspect, so only the
            // yellow and green sets are filled.
            if (!(ParentObject is IPortMaster master))
            {
                return hi;
            }

            foreach (var p in master.PortList)
            {
                // This port is skipped so that its own slaves stay green and are not also added to
                // the yellow-green set.
                if (p == this)
                {
                    continue;
                }

                foreach (var s in p.Slaves)
                {
                    GlobalId id = ((IAcadObject)s).ParentObject.AcId;
                    hi.YellowGreenObjects.Add(id);
                }
            }

            return hi;
        }


        string IPort.OutLabel => TitleName;

        #endregion
    }
}
