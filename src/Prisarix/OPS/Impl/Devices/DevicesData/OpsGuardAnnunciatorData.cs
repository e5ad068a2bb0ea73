/*
 * Holds the design data of a manual guard alarm annunciator placed on a network, bound to a
 * DbOpsGuardAnnunciator project-database record. Db casts the base DbRef to that record type, and
 * most properties read from it: standby and alarm currents, supply flags, battery count and the
 * image enum. The chosen battery is looked up by BatteryDbId in the network's database objects.
 * The symbol offset lives in shared settings, not in the record.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Impl.Devices.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using System.ComponentModel;

namespace Prisarix.OPS.Impl.Devices.DevicesData {
    /// <summary>
    /// Ручной датчик охранной сигнализации.
    /// </summary>
    [DbMapType(typeof(DbOpsGuardAnnunciator))]
    [UgoType(RefUgo, Version = Version, Text = ncrCode_Name)]
    public sealed class OpsGuardAnnunciatorData : OpsAnnunciatorData, IOpsGuardAnnunciator, ICurrentProvider, IBatteryCompartment {
        /// <inheritdoc/>
        public const int Version = 5;

        // UGO code and captions named by this class's attributes.
        private const int RefUgo = (int)OpsDevices.GuardAnnunciatorData;
        /// <summary>
        /// Caption shown for the symbol through the UgoType attribute on the class.
        /// </summary>
        private const ObjectLibOpsLocalizationDictionary ncrCode_Name = ObjectLibOpsLocalizationDictionary.GuardAnnunciator;
        /// <summary>
        /// Caption of the battery model property, grouped under the power category below.
        /// </summary>
        private const ObjectLibOpsLocalizationDictionary ncrcType = ObjectLibOpsLocalizationDictionary.BatteryModel;
        private const ObjectLibOpsLocalizationDictionary ncrCode_Power = ObjectLibOpsLocalizationDictionary.Power;
        private const ObjectLibOpsLocalizationDictionary ncrCode_BatteryCount = ObjectLibOpsLocalizationDictionary.BatteryCount;
        /// <summary>
        /// Resolved to text by Category on each read, so the current localization is used.
        /// </summary>
        private const ObjectLibOpsLocalizationDictionary NcrCode_AlarmSensors = ObjectLibOpsLocalizationDictionary.OpsGuardAnnunciator;
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Сеть к которой привязан объект.</param>
        public OpsGuardAnnunciatorData(IAcadNet net) : base(net) { }

        /// <summary>
        /// Объект соответствующий датчику в базе данных проекта.
        /// </summary>
        public DbOpsGuardAnnunciator Db => DbRef as DbOpsGuardAnnunciator;

        /// <inheritdoc/>
        protected override IDbObject? EmptyDbRef() => DbOpsGuardAnnunciator.EmptyObjRef;

        /// <inheritdoc/>
        public override object SelectUgoOpsDeviceData() => GetUgoName(typeof(OpsGuardAnnunciator));

        /// <inheritdoc/>
        public override System.Enum Image => Db.AnnunciatorType;

        /// <summary>
        /// Величина отклонения положения обозначения относительно положения соединительной точки по сети, в процентах от высоты обозначения.
        /// </summary>
        public double Zip {
            // Converts the stored percentage into a multiplier, e.g. a stored 20 gives 1 + 20 /
            // 100 = 1.2.
            get => 1 + OpsSettingFields.ZipStaticGuardAnnunciator / 100;
            // Stores the value as given, without the getter's conversion, so writing 20 then
            // reading gives 1.2.
            set => OpsSettingFields.ZipStaticGuardAnnunciator = value;
        }

        public string Category => NcrCode_AlarmSensors.GetLocalizedString();

        /// <summary>
        /// Standby current comes from the record's DutyCurrent; 0 when Db is null, e.g. DbRef is
        /// not a DbOpsGuardAnnunciator.
        /// </summary>
        double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

        /// <summary>
        /// Alarm current comes from the record's FireCurrent, with the same 0 fallback when there
        /// is no record.
        /// </summary>
        double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

        /// <inheritdoc/>
        public bool IsTrainSupply => Db?.TrainSupply ?? true;

        /// <inheritdoc/>
        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

        /// <inheritdoc/>
        public bool HasBatteries => IsBatterySupply;

        /// <inheritdoc/>
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ncrcType, Category = ncrCode_Power, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        /// <inheritdoc/>
        public DbOpsStorageBattery? Battery => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;

        /// <inheritdoc/>
        [PropertyOrder(106)]
        [Property(Text = ncrCode_BatteryCount, Category = ncrCode_Power, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;

        /// <inheritdoc/>
        public bool IsAutoRotate => false;

        /// <summary>
        /// Gives IBusDevice callers the base class's Db, as IDbObject, instead of the typed Db
        /// property declared here.
        /// </summary>
        IDbObject? IBusDevice.Db => base.Db;
    }
}
