/*
 * Models a guard annunciator device whose electrical and supply data comes from a
 * DbOpsGuardAnnunciator record reached through DbRef. Its standby and alarm currents and its
 * supply flags all read that record and fall back to fixed values when no record is bound. The
 * battery is stored only as an id, and Battery resolves it on each read through the net's database
 * objects.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;


#nullable disable

namespace Prisarix.OPS.Impl.Devices.GuardAlarm
{
    [MainImplementedInterface(typeof (IOpsGuardAnnunciator), DeviceCreateType.All)]
    [UgoType((short)StaticViewEnum.GuardAnnunciator, Version = 22, Text = ObjectLibOpsLocalizationDictionary.GuardAnnunciator)]
    public class OpsGuardAnnunciator : OpsAnnunciator, IOpsGuardAnnunciator, ICurrentProvider, IBatteryCompartment, IAutoRotateOnInstall
    {
        public new const int Version = 22;

        public OpsGuardAnnunciator(IAcadNet net)
          : base(net)
        {
        }

        /// <summary>
        /// Returns null when DbRef holds some other record type, which is why most members below
        /// check Db for null.
        /// </summary>
        public DbOpsGuardAnnunciator Db => this.DbRef as DbOpsGuardAnnunciator;

        protected override IDbObject EmptyDbRef()
          => (IDbObject) DbOpsGuardAnnunciator.EmptyObjRef;

        public override Enum Image => (Enum) this.Db.AnnunciatorType;

        public double Zip
        {
            get
            {
                // The stored setting is a percentage added on top of one, so a setting of 15 reads
                // back as 1.15. The setter stores the raw value as given.
                return 1.0 + OpsSettingFields.ZipStaticGuardAnnunciator / 100.0;
            }
            set
            {
                OpsSettingFields.ZipStaticGuardAnnunciator = value;
            }
        }

        public override string Category
          => LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(ObjectLibOpsLocalizationDictionary.StaticViewCategory);

        /// <summary>
        /// With no record bound, the device reports zero current for both standby and alarm.
        /// </summary>
        double ICurrentProvider.IstandBy => this.Db != null ? this.Db.DutyCurrent : 0.0;

        double ICurrentProvider.Ialarm => this.Db != null ? this.Db.FireCurrent : 0.0;

        /// <summary>
        /// With no record bound, the device counts as train-supplied, while IsBatterySupply below
        /// counts it as not battery-supplied.
        /// </summary>
        public bool IsTrainSupply => this.Db == null || this.Db.TrainSupply;

        public bool IsBatterySupply => this.Db != null && this.Db.IsBatterySupply;

        /// <summary>
        /// Battery presence follows the supply flag alone, not whether BatteryDbId points at a real
        /// battery.
        /// </summary>
        public bool HasBatteries => this.IsBatterySupply;

        /// <summary>
        /// Only the id is persisted on the shell; the editor and converter let the user pick a
        /// DbOpsStorageBattery by id.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(105)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryDbId, Category = ObjectLibOpsLocalizationDictionary.BatteryCategory,
            EditorType = typeof (DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        [TypeConverter(typeof (DbIdConverter<DbOpsStorageBattery>))]
        public int BatteryDbId { get; set; }

        /// <summary>
        /// Looks the id up on every read and yields null when nothing is found or the result is not
        /// an IItemObject wrapping a DbOpsStorageBattery.
        /// </summary>
        public DbOpsStorageBattery Battery 
            => (this.Net.DatabaseObjects.GetDataObject(typeof (DbOpsStorageBattery), this.BatteryDbId) as IItemObject)?.Object as
                DbOpsStorageBattery;

        [PropertyOrder(106)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount, Category = ObjectLibOpsLocalizationDictionary.BatteryCategory,
            EditorType = typeof (DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryCount => this.Db.BatteryCount;

        /// <summary>
        /// Turns off automatic rotation when the device is installed.
        /// </summary>
        public bool IsAutoRotate => false;

        string IOpsDevice.ObjectLabel
        {
            get => this.ObjectLabel;
            set => this.ObjectLabel = value;
        }

        /// <summary>
        /// Hands bus consumers the untyped base record instead of the DbOpsGuardAnnunciator cast.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
