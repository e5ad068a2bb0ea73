using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using System;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.OPS.Impl.Devices.FireAlarm
{
    /// <summary>
    /// Puts each new linear sensor on its own "OpsLinearSensor" layer of the paper it sits on.
    /// </summary>
    [Component]
    internal sealed class OpsLinearSensorDefaultLayerSetter : IDefaultDataSetterT<OpsLinearSensor>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public OpsLinearSensorDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(OpsLinearSensor objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsLinearSensor");
        }
    }
    /// <summary>
    /// Shared base of the transmitter and receiver; data comes from a DbOpsFireLinearSensor record.
    /// </summary>
    public abstract class OpsLinearSensor : OpsFireSensor, IOpsLinearSensor
    {
        /// <summary>
        /// The record typed as IBusDevice declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.Data.IDbObject global::Prisarix.SCS.IBusDevice.Db => Db as global::Prisarix.Data.IDbObject;

        /// <summary>
        /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

        /// <summary>
        /// The record typed as IOpsFireSensor declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.DbAnnunciators.DbOpsFireSensor global::Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm.IOpsFireSensor.Db => Db as global::Prisarix.OPS.Db.DbTables.DbAnnunciators.DbOpsFireSensor;

        public const int Version = 21;

        protected OpsLinearSensor(IAcadNet net)
            : base(net)
        {

        }

        /// <summary>
        /// Null when DbRef is some other record type; the members below fall back to defaults then.
        /// </summary>
        public DbOpsFireLinearSensor Db => DbRef as DbOpsFireLinearSensor;

        protected override IDbObject EmptyDbRef() => DbOpsFireLinearSensor.EmptyObjRef;

        public override bool IsDictate => false;

        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> specItems = base.GetChildReportObjects(specFiltersInfo);

            // The sensor base is listed once per sensor when a base is fitted and the filter admits it.
            if (HasBase && SensorBase != null && specFiltersInfo.ShowObject(this))
            {
                specItems.Add(SensorBase);
            }

            return specItems;
        }

        #region ICurrentProvider

        /// <summary>
        /// Missing database data gives 0 mA duty and alarm current, powered from the train, no
        /// battery.
        /// </summary>
        double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

        double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

        public bool IsTrainSupply => Db?.TrainSupply ?? true;

        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;
        #endregion
    }
}
