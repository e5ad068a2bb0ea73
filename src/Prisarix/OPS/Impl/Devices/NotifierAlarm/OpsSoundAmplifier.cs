/*
 * Represents a sound amplifier as a master panel backed by a DbOpsSoundAmplifier record, and lets
 * the user rebind that record through the DbIdPrp property. The property editor's converter uses
 * SoundAmplifierDbIdPtrSelector, which asks the amplifier for DbIdPrpType, the runtime type of the
 * empty record, to decide which records to offer. As a port master it reports child slot sockets,
 * feeders and switch sections as ports. Its own IPort side keeps no slaves, and it adds nothing to
 * the building model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model.BoM;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.Devices.StructureSync;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.NotifierAlarm;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Reflection;
using Prisarix.Utils;


#nullable disable

namespace Prisarix.OPS.Impl.Devices.NotifierAlarm
{
    [MainImplementedInterface(typeof (IOpsSoundAmplifier), DeviceCreateType.All)]
    [DbMapType(typeof (DbOpsSoundAmplifier))]
    [UgoType((short)StaticShellEnum.SoundAmplifier, Text = ObjectLibOpsLocalizationDictionary.SoundAmplifier, Version = 13)]
    public sealed class OpsSoundAmplifier : ScsPanel, IOpsSoundAmplifier, ISynchronizedDevice, IPortMaster, IPort, ICaeSubFiderObjects, IBuildingModelObjectProvider
    {
        public const int Version = 13;

        public OpsSoundAmplifier(IAcadNet net)
          : base(net)
        {
            // Sets the amplifier up as a master that owns ports and as a markable panel.
            this.IsSlave = false;
            this.IsMaster = true;
            this._isMarkablePanel = true;
        }
        /// <summary>
        /// Explicit interface members forward to the panel's own implementations so structure
        /// synchronization can call them.
        /// </summary>
        void ISynchronizedDevice.BindToDb(bool isNumberSlotSockets)
          => this.BindToDb(isNumberSlotSockets);

        bool ISynchronizedDevice.IsObjectSynchronizing() => this.IsObjectSynchronizing();

        [UgoProperty]
        public bool IsSlotSocketsConverted { get; set; }

        public override CwColor TextColor => CwColors.Blue;

        /// <summary>
        /// Null when DbRef is not a DbOpsSoundAmplifier.
        /// </summary>
        public DbOpsSoundAmplifier Db => this.DbRef as DbOpsSoundAmplifier;

        protected override IDbObject EmptyDbRef() => (IDbObject) DbOpsSoundAmplifier.EmptyObjRef;

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.DbIdPlc, Category = PlatformLocalizationDictionary.cCommon, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.DbIdPlc, Icon = Prisarix.Data.Images.Modify,
            HandlerType = typeof (OpsDeviceDbIdChangerButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof (DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof (UITypeEditor))]
        [TypeConverter(typeof (DbIdConverterWithSelector<SoundAmplifierDbIdPtrSelector>))]
        public int DbIdPrp
        {
            get => this.DbId;
            set => this.DbId = value;
        }

        /// <summary>
        /// Derived from the empty record rather than the bound one, so it gives a type even while
        /// no record is bound.
        /// </summary>
        public Type DbIdPrpType => this.EmptyDbRef().GetType();

        protected override int GetDbId() => this.DbId;

        public override bool ShowPanelInConnectionSevice => true;

        public override bool IsCanRemoveObj => true;

        public override Enum Image => (Enum) Prisarix.ObjectLib.WireCommon.Db.Images.StaticServerControl;

        /// <summary>
        /// A fresh empty list on every read. AddSlave and Remove below ignore their input, so
        /// slaves attached here are never kept.
        /// </summary>
        List<IPortSlave> IPort.Slaves => new List<IPortSlave>();

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
        }

        string IPort.GetPortName() => this.TitleName;

        ConnectHighlightInfo IPort.GetHighlightInfo() => new ConnectHighlightInfo();

        string IPort.OutLabel => this.TitleName;

        public override string ToString() => this.Name;

        /// <summary>
        /// Contributes no objects to the building model.
        /// </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context) => new();
        List<IPort> IPortMaster.PortList
        {
            get
            {
                // Ports are listed in a fixed order: slot sockets, then feeders, then switch
                // sections. The list is rebuilt from the current children on every read.
                List<IPort> portList = new();
                portList.AddRange((IEnumerable<IPort>) this.GetChildren<IOpsSlotSocket>().ToArray());
                portList.AddRange((IEnumerable<IPort>) this.GetChildren<CaeFider>().ToArray());
                portList.AddRange((IEnumerable<IPort>) this.GetChildren<ElSwitchSection>().ToArray());
                return portList;
            }
        }

        /// <summary>
        /// The amplifier does not dictate to its ports, and its port list cannot be expanded.
        /// </summary>
        bool IPortMaster.IsDictate => false;

        bool IPortMaster.IsPortExpandable => false;

        List<ICaeFider> ICaeSubFiderObjects.Fiders => this.GetChildren<ICaeFider>();

        List<IFiderObject> ICaeSubFiderObjects.FiderObjects => this.GetChildren<IFiderObject>();

        string IOpsSoundAmplifier.Manufacturer => this.Manufacturer;

        string IOpsSoundAmplifier.DescriptionNamePrp => this.DescriptionNamePrp;

        int IOpsSoundAmplifier.PanelIndexPrp => this.PanelIndexPrp;
    }

    /// <summary>
    /// Lets the DbId converter ask one amplifier which record type to list. The answer is always
    /// DbIdPrpType, the type of DbOpsSoundAmplifier's empty record.
    /// </summary>
    public class SoundAmplifierDbIdPtrSelector : IObjectTypeSelector
    {
        private readonly OpsSoundAmplifier _soundAmplifier;

        public SoundAmplifierDbIdPtrSelector(OpsSoundAmplifier soundAmplifier)
        {
            // Throws for a null amplifier, because SelectType dereferences it with no null check.
            Guard.ThrowIf.Argument.IsNull(soundAmplifier, nameof(soundAmplifier));
            _soundAmplifier = soundAmplifier;
        }

        public Type SelectType() => _soundAmplifier.DbIdPrpType;
    }
}
