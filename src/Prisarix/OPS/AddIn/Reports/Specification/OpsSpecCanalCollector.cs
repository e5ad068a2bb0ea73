/*
 * Collects ordinary canal lengths, mounts and fittings for the specification, and can run
 * alongside OpsSpecFireProofSystemCollector. The constructor registers the standard mount system
 * BoM builders for cable canal, tray and tube mount systems and picks a space filter. Supplying
 * any filter other than the default turns on fire-proof mode. AddCanalSegment records the segment
 * length for each accepted grooming space. CollectFittings picks the fitting collector according
 * to the mode.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    public sealed class OpsSpecCanalCollector : SpecCanalCollectorBase
    {
        public OpsSpecCanalCollector(bool segregateByHeight = false, ISpecCanalCollectorFilter? collectorFilter = null)
            : base(segregateByHeight)
        {
            // A null filter falls back to DefaultCanalCollectorFilter; fire-proof mode is on only
            // when the caller passes a filter of another type, such as
            // OpsSpecCanalCollectorFilter.
            _collectorFilter = collectorFilter ?? new DefaultCanalCollectorFilter();
            _isFireProofMode = !(_collectorFilter is DefaultCanalCollectorFilter);
            // Each mount system db type maps to one builder; the base collector looks builders up
            // by these types.
            MountSystemBoM.Add(typeof(DbCcMountSystem), new CcMountSystemBomBuilder());
            MountSystemBoM.Add(typeof(DbGcMountSystem), new GcMountSystemBomBuilder());
            MountSystemBoM.Add(typeof(DbTbMountSystem), new TbMountSystemBomBuilder());
        }

        /// <inheritdoc />
        protected override void AddCanalSegment(IScsCanal canal, IScsWireTraceSegment traceObj, ICanalGroup rec)
        {
            // The trace length is divided by 1000 before it is recorded: a length of 2500 becomes
            // 2.5.
            var segmentLength = traceObj.Length / 1000.0;
            var spaceItems = traceObj.GroomingItem?.GetSpaces();
            if (spaceItems != null)
            {
                foreach (var spaceItem in spaceItems)
                {
                    // Vacuum spaces never reach the filter or the record.
                    if (spaceItem.SpaceType == GroomingSpaceTypeEnum.Vacuum)
                    {
                        continue;
                    }

                    if (_collectorFilter.IsSupportedSpace(canal, spaceItem))
                    {
                        rec.AddCanalSegment(canal, spaceItem, segmentLength);
                        // For non-gutter canals, mounts are added once per accepted space, so two
                        // accepted spaces on one segment add mounts twice.
                        if (canal is not ScsGutterCanal)
                        {
                            rec.AddCanalSegmentMounts(canal, segmentLength);
                        }
                    }
                }
            }

            // Gutters get mounts once per canal in the gutter, even when no space was accepted or
            // the grooming item had no spaces: a CanalCount of 3 and a length of 2.5 give three
            // calls with 2.5.
            if (canal is ScsGutterCanal)
            {
                for (var index = 1; index <= canal.CanalCount; index++)
                {
                    rec.AddCanalSegmentMounts(canal, segmentLength);
                }
            }
        }

        /// <inheritdoc />
        protected override void CollectFittings(IAcadNet net, HashSet<IDbSpecificationObject> objList,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo, ISpecCanalCollectorContainer resultContainer)
        {
            // The NoFire fitting collector is given the result container and writes into it
            // itself, so nothing is appended here.
            if ( _isFireProofMode )
            {
                var fittingCollector =
                    new SpecFittingFireProofCollector(FittingCollectorMode.NoFire, resultContainer);
                fittingCollector.CollectObjects(net, objList, specFiltersInfo);
                return;
            }

            var collector =
                new SpecCanalFittingCollector();
            // Outside fire-proof mode, the returned fittings join the container's plain result
            // set.
            resultContainer.AppendDbObjects(collector.CollectObjects(net, objList, rootSpecObjects, specFiltersInfo));
        }

        private readonly ISpecCanalCollectorFilter _collectorFilter;
        private readonly bool _isFireProofMode;
    }
}
