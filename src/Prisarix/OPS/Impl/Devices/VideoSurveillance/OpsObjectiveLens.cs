/*
 * Represents an objective lens entry bound to a DbOpsObjectiveLens record and registered as the
 * main implementation of IOpsObjectiveLens. It keeps its own DbId (default -1), which it returns
 * from GetDbId, and it is counted once in specifications by default. It reports no child report
 * objects, and ToString shows the record name.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using System;
using System.Collections.Generic;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance
{
    [MainImplementedInterface(typeof(IOpsObjectiveLens), DeviceCreateType.СamerasAccessories)]
    [DbMapType(typeof(DbOpsObjectiveLens))]
    [UgoType(UgoTypeCode.OpsObjectiveLens, Version = OpsObjectiveLens.Version, Text = ObjectLibOpsLocalizationDictionary.TID_OPS_OBJECTIVE_LENS)]
    public sealed class OpsObjectiveLens : AcadData, IOpsObjectiveLens
    {
        public const int Version = 3;

        /// <summary>
        /// Stored here rather than derived, and handed to the base class through GetDbId. The value
        /// -1 is the default before a record is assigned.
        /// </summary>
        public int DbId { get; set; } = -1;

        public bool IsSpec { get; set; } = true;

        /// <summary>
        /// Defaults to one unit per lens.
        /// </summary>
        public double SpecCount { get; set; } = 1;

        public OpsObjectiveLens(IAcadNet net) : base(net)
        {
        }

        public DbOpsObjectiveLens Db => DbRef as DbOpsObjectiveLens;

        protected override IDbObject EmptyDbRef()
        {
            return DbOpsObjectiveLens.EmptyObjRef;
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// The runtime type of the placeholder record, which ties the id to the DbOpsObjectiveLens
        /// table.
        /// </summary>
        public Type DbIdType => EmptyDbRef().GetType();

        /// <summary>
        /// Returns a new empty list on each call, so a lens adds no nested rows to a specification.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        public override string ToString()
        {
            return Db.DbName;
        }
    }
}
