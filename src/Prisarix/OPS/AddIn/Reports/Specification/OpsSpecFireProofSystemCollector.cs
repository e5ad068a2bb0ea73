/*
 * Collects the fire-proof share of canals: segments, mounts, cables, fittings and boxes that
 * belong to fire-proof cable systems. It filters spaces with OpsSpecCanalCollectorFilter in
 * fire-proof mode and registers the Fp mount system builders. It supplies an
 * OpsFireProofCanalCollectorContainer as the result container. The Fp builders and the fire-proof
 * fitting and box collectors need that container type to file items under their system records.
 * The container's rounding precision comes from the constructor.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    public sealed class OpsSpecFireProofSystemCollector : SpecCanalCollectorBase
    {
        public OpsSpecFireProofSystemCollector(bool segregateByHeight, double roundPrecision)
            : base(segregateByHeight)
        {
            _roundPrecision = roundPrecision;
            // A precision of zero or below becomes 1, so 0 and -0.5 both give 1, while a positive
            // value such as 0.1 is kept.
            if (_roundPrecision <= 0)
            {
                _roundPrecision = 1;
            }

            _collectorFilter = new OpsSpecCanalCollectorFilter(isFireProof: true);
            // These are the same db types OpsSpecCanalCollector registers, but mapped to the Fp
            // builders, which put their output into fire-proof records.
            MountSystemBoM.Add(typeof(DbCcMountSystem), new CcMountSystemBomFpBuilder());
            MountSystemBoM.Add(typeof(DbGcMountSystem), new GcMountSystemBomFpBuilder());
            MountSystemBoM.Add(typeof(DbTbMountSystem), new TbMountSystemBomFpBuilder());
        }

        /// <inheritdoc />
        protected override ISpecCanalCollectorContainer CreateResultContainer()
        {
            // The guards in the Fp builders require this container type, so the base collector's
            // default container would not do here.
            return new OpsFireProofCanalCollectorContainer(_roundPrecision);
        }

        /// <inheritdoc />
        protected override void AddCanalSegment(IScsCanal canal, IScsWireTraceSegment traceObj, ICanalGroup rec)
        {
            Guard.ThrowIf.Argument.IsNull(rec, nameof(rec));
            Guard.ThrowIf.Argument.IsNull(traceObj, nameof(traceObj));
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            // The length is divided by 1000 as in OpsSpecCanalCollector: 2500 becomes 2.5.
            var segmentLength = traceObj.Length / 1000.0;
            var spaceItems = traceObj.GroomingItem?.GetSpaces();
            if (spaceItems != null)
            {
                foreach (var spaceItem in spaceItems)
                {
                    // No separate vacuum check is needed because the fire-proof filter already
                    // rejects vacuum spaces.
                    if (_collectorFilter.IsSupportedSpace(canal, spaceItem))
                    {
                        rec.AddCanalSegment(canal, spaceItem, segmentLength);
                        // Non-gutter canals add mounts once per accepted space; this method has no
                        // per-canal mount loop for gutters.
                        if (canal is not ScsGutterCanal)
                        {
                            rec.AddCanalSegmentMounts(canal, segmentLength);
                        }
                    }
                }
            }
        }

        /// <inheritdoc />
        protected override void CollectFittings(IAcadNet net, HashSet<IDbSpecificationObject> objList,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo, ISpecCanalCollectorContainer resultContainer)
        {
            // Fire-mode fittings come from objList and boxes from rootSpecObjects; both collectors
            // write into resultContainer themselves and return nothing to append.
            var collector = new SpecFittingFireProofCollector(FittingCollectorMode.Fire, resultContainer);
            collector.CollectObjects(net, objList, specFiltersInfo);

            var collectorBox = new SpecBoxFireProofCollector(resultContainer);
            collectorBox.CollectObjects(net, rootSpecObjects, specFiltersInfo);
        }

        /// <inheritdoc />
        protected override void AppendCanalGroupEquipment(IAcadNet net, IMountSystemBoM bom,
            DbCanalMountSystem mountSystem,
            ICanalGroupData canalGroupData, ISpecCanalCollectorContainer resultContainer)
        {
            // The builder gets the fire-proof container, so its mounts and cables land in the
            // matching system record.
            bom.AppendDbObjects(net, mountSystem, canalGroupData, resultContainer);
        }

        private readonly double _roundPrecision;
        private readonly ISpecCanalCollectorFilter _collectorFilter;
    }
}
