/*
 * Models an access-control device on the OPS network, backed by a DbOpsSystemControlAccessDevice
 * record. The tooltip is built line by line from the label, channel details, access-control type,
 * device name, master address and mounting height. The control device mark is found by walking up
 * the master slots. Standby and alarm currents and the supply flags are read from the record, with
 * fixed defaults when no record is bound. The battery is picked by BatteryDbId and looked up in
 * the net's database objects on every read.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.ComponentModel;
using Prisarix.Graphic;
using Prisarix.Common.Nets;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.ObjectLib.WireCommon.IFaces;
using JetBrains.Annotations;
using Prisarix.OPS.Attributes;
using Prisarix.CAE.Model;

namespace Prisarix.OPS.Impl.Devices
{
    [MainImplementedInterface(typeof(IOpsSystemControlAccessDevice), DeviceCreateType.All)]
    [DbMapType(typeof(DbOpsSystemControlAccessDevice))]
    [UgoType(5026, Version = Version, Text = ObjectLibOpsLocalizationDictionary.SystemControlAccessDevice)]
    public sealed class OpsSystemControlAccessDevice : OpsDevice, IOpsSystemControlAccessDevice, ICurrentProvider
    {
        public new const int Version = 20;

        public OpsSystemControlAccessDevice(IAcadNet net) : base(net)
        {
        }

        public DbOpsSystemControlAccessDevice Db => DbRef as DbOpsSystemControlAccessDevice;

        protected override IDbObject EmptyDbRef() => DbOpsSystemControlAccessDevice.EmptyObjRef;


        protected override string GetTooltipString()
        {
            var builder = new StringBuilder();

            builder.Append(Label + "\n");

            AppendCanalTooltip(builder);

            // For the Other type the free-text field is shown; any other type uses the enum's
            // string value. An empty result adds no line.
            var tmp = Db.DbScaType == OpsScaTypeEnum.Other ? Db.DbOtherScaType : EnumManager.GetStringValue(typeof(OpsScaTypeEnum), Db.DbScaType);

            if (!string.IsNullOrEmpty(tmp))
            {
                builder.Append(tmp + "\n");
            }

            builder.AppendFormat(WireCommonLocalizationDictionary.DeviceType.GetLocalizedString(), Db.DbName);
            builder.AppendLine();

            var masterStr = GetMasterStr();

            if (!string.IsNullOrEmpty(masterStr))
            {
                // The localized prefix holds a placeholder that is filled with the master string,
                // and a newline is appended by hand because AppendFormat adds none.
                builder.AppendFormat(ObjectLibOpsLocalizationDictionary.AddressConverter_Prefix.GetLocalizedString() + "\n", masterStr);
            }

            // This is the last line, so no newline follows it.
            builder.AppendFormat(WireCommonLocalizationDictionary.MountingHeight_m.GetLocalizedString(), MountingHeightMm);

            return builder.ToString();
        }

        public override bool IsDictate => false;

        public override System.Enum Image => OpsImages.OpsImages.DeviceScaInverted;

        public override string Category => ObjectLibOpsLocalizationDictionary.Ops.GetLocalizedString();

        public string MarkControlDevice
        {
            get
            {
                IOpsControlDevice control = null;

                // If the direct master is a control device, it is used. If the master is a
                // controller, the controller's own master is checked instead. If it is a
                // short-circuit protection device, that device's mark is returned as is.
                var master = GetNodeOfMasterSlot(this);

                if (master is IOpsControlDevice)
                {
                    control = master as IOpsControlDevice;
                }
                else if (master is IOpsController)
                {
                    control = GetNodeOfMasterSlot(master) as IOpsControlDevice;
                }
                else if (master is IOpsShortCircuitProtectionDevice)
                {
                    return ((IOpsShortCircuitProtectionDevice)master).MarkControlDevice;
                }

                // "X" marks the case where no control device was found, for example a controller
                // whose master is not a control device, or a null master.
                return control == null ? "X" : control.ControlDeviceNumber;
            }
        }

        public string MarkControllerDevice => GetMarkOfControlDevice();

        public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

        public string MarkTrainNumber => TrainNumberForMarkingStr;

        public string AddressTrainNumber => DeviceAddressPrp;

        public string MarkVariantId => OpsSettingFields.SCA;

        double ICurrentProvider.IstandBy
        {
            get
            {
                // Without a record both currents report 0, so the device adds nothing to current
                // totals.
                if (Db == null)
                {
                    return 0;
                }

                return Db.DutyCurrent;
            }
        }

        double ICurrentProvider.Ialarm
        {
            get
            {
                if (Db == null)
                {
                    return 0;
                }

                return Db.FireCurrent;
            }
        }

        public bool IsTrainSupply
        {
            get
            {
                // With no record the device counts as powered from the loop, while IsBatterySupply
                // below defaults to false.
                if (Db == null)
                {
                    return true;
                }

                return Db.TrainSupply;
            }
        }

        public bool IsBatterySupply
        {
            get
            {
                if (Db == null)
                {
                    return false;
                }

                return Db.IsBatterySupply;
            }
        }

        /// <summary>
        /// Having batteries is taken to mean exactly the battery supply flag from the record.
        /// </summary>
        public bool HasBatteries => IsBatterySupply;

        #region  Число (емкость) используемых аккумуляторов [шт].
        [UgoProperty, PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryDbId, Category = ObjectLibOpsLocalizationDictionary.ElectricalServiceBlock,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        /// <summary>
        /// The lookup runs on every access and yields null when no object has this id or the object
        /// is not a battery record.
        /// </summary>
        public DbOpsStorageBattery Battery => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;

        [PropertyOrder(106)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CountOfBatteries, Category = ObjectLibOpsLocalizationDictionary.ElectricalServiceBlock, ReadOnly = true)]
        public int BatteryCount => Db.BatteryCount;
        #endregion

        public string DbDeviceName => Db.DbName;

        #region PoE

        public bool IsPoE => Db.IsPoE;

        public double PoePower => Db.PoePower;

        #endregion

        /// <summary>
        /// These explicit members route interface callers to the base label and the base Db, not to
        /// the typed Db property of this class.
        /// </summary>
        string IOpsDevice.ObjectLabel { get => base.ObjectLabel; set => base.ObjectLabel = value; }
        IDbObject IBusDevice.Db => base.Db;
    }
}
