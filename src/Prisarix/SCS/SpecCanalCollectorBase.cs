/*
 * Builds bill-of-materials objects for canals. CollectObjects takes the canals that pass the
 * marker filter and groups them by their database record. Each segment's length is added to its
 * group per grooming space, and mounts are added once per canal count. GetResultList then gives
 * each group to the BoM builder registered for that record's exact type. Fittings collected by the
 * subclass are added next, and markers are applied to every result. The grouping dictionary is
 * cleared at the start of each call, so an instance holds state only for the call in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Canals.Canal;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;

namespace Prisarix.SCS
{
    public abstract class SpecCanalCollectorBase : IExtraObjectCollector
    {
        /// <summary>
        /// Maps each canal's Db record to its accumulating group; repeated canals with the same
        /// record share one group.
        /// </summary>
        private readonly Dictionary<DbCanalMountSystem, ICanalGroup> _dic = new();
        private readonly bool _segregateByHeight;
        /// <summary>
        /// Filled by subclasses in their constructors; records whose type has no entry produce no
        /// equipment.
        /// </summary>
        protected readonly Dictionary<Type, IMountSystemBoM> MountSystemBoM = new();

        protected SpecCanalCollectorBase(bool segregateByHeight)
        {
            _segregateByHeight = segregateByHeight;
        }

        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            _dic.Clear();

            // Wrappers carry their own segment, while plain canals take their segment from
            // ParentObject; any other item type is ignored here.
            foreach (var item in objList)
                if (item is ScsCanalSpecificationWrapper itemWrapper)
                {
                    if (specFiltersInfo.ShowObject(itemWrapper.Canal))
                        AddCanal(itemWrapper);
                }
                else if (item is ScsCanal itemCanal)
                {
                    if (specFiltersInfo.ShowObject(itemCanal))
                        AddCanal(itemCanal);
                }

            return GetResultList(net, objList, rootSpecObjects, specFiltersInfo);
        }

        private void AddCanal(ScsCanalSpecificationWrapper canalWrapper)
        {
            AddCanal(canalWrapper.Canal, canalWrapper.Segment);
        }

        private void AddCanal(IScsCanal canal)
        {
            // Canals whose parent is not a trace segment are skipped silently.
            if (canal.ParentObject is not IScsWireTraceSegment segment) return;

            AddCanal(canal, segment);
        }

        private void AddCanal(IScsCanal canal, IScsWireTraceSegment segment)
        {
            // These checks run in order: empty reference, then non-spec, then null Db. Only canals
            // that pass all three are grouped.
            if (canal.IsEmptyDbRef())
                return;

            if (!canal.IsSpec)
                return;

            if (canal.Db == null)
                return;

            // This check uses the exact type, so instances of the base ScsCanal class are dropped
            // while derived canal types continue.
            if (canal.GetType() == typeof(ScsCanal))
                return;

            // The first canal seen for a record decides the group's construction, which matters
            // for CanalNoHeightGroup because it receives that canal.
            if (!_dic.TryGetValue(canal.Db, out var rec))
            {
                rec = NewCanalGroup(canal);
                _dic.Add(canal.Db, rec);
            }

            Guard.ThrowIf.Variable.IsNull(rec, nameof(rec));

            AddCanalSegment(canal, segment, rec);
        }

        protected virtual void AddCanalSegment(IScsCanal canal, IScsWireTraceSegment traceObj, ICanalGroup rec)
        {
            // The trace length is divided by 1000; for example, 2500 becomes 2.5.
            var segmentLength = traceObj.Length / 1000;

            var groomingSpaces = traceObj.GroomingItem?.GetSpaces();

            var orSize = 0.0;

            if (groomingSpaces != null)
            {
                foreach (var item in groomingSpaces)
                {
                    // Each grooming space adds one full segment length, so with two spaces and a
                    // length of 2.5, orSize reaches 5.
                    rec.AddCanalSegment(canal, item, segmentLength);
                    orSize += segmentLength;
                }
            }

            // Adds one mount entry per canal, so CanalCount 3 means three calls; a count of 0 or
            // less adds none.
            for (var j = 1; j <= canal.CanalCount; j++)
                rec.AddCanalSegmentMounts(canal, segmentLength);
            
            // For non-gutter canals, an extra zero-length mount is added when the summed space
            // length differs from length times CanalCount by more than 0.1. With length 2.5, two
            // spaces, and CanalCount 3, 5 is compared with 7.5, so the extra call happens. With no
            // grooming spaces, orSize stays 0, which triggers the call whenever the product
            // exceeds 0.1.
            if (canal is not ScsGutterCanal)
            {
                if (!orSize.EqualsWithEpsilon(segmentLength * canal.CanalCount, 0.1))
                {
                    rec.AddCanalSegmentMounts(canal, 0);
                }
            }
        }

        private ICanalGroup NewCanalGroup(IScsCanal canal)
        {
            // The choice depends only on the constructor flag; height-segregated groups are built
            // without the canal.
            if (_segregateByHeight)
                return new CanalHeightGroup();

            return new CanalNoHeightGroup(canal);
        }

        protected virtual ISpecCanalCollectorContainer CreateResultContainer() => new SpecCanalCollectorContainer();

        private HashSet<IDbSpecificationObject> GetResultList(IAcadNet net,
            HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var resultContainer = CreateResultContainer();
            foreach (var rec in _dic)
            {
                var mountSystem = rec.Key;
                var canalGroup = rec.Value;
                Guard.ThrowIf.Variable.IsNull(mountSystem, nameof(mountSystem));
                Guard.ThrowIf.Variable.IsNull(canalGroup, nameof(canalGroup));

                // Linking happens before the type lookup, so even records with no registered
                // builder get linked.
                mountSystem.LinkToDb();

                // A mount-system type with no builder is skipped with no error, and its canals add
                // nothing to the result.
                if (!MountSystemBoM.TryGetValue(mountSystem.GetType(), out var bom))
                {
                    continue;
                }

                Guard.ThrowIf.Variable.IsNull(bom, nameof(bom));

                foreach (var cr in canalGroup.GetCanalGroups())
                    AppendCanalGroupEquipment(net, bom, mountSystem, cr, resultContainer);
            }

            // Fittings are gathered after all canal equipment and go into the same container, so
            // duplicates merge by set semantics.
            CollectFittings(net, objList, rootSpecObjects, specFiltersInfo, resultContainer);

            var result = resultContainer.ResultData;
            // Markers are set on every markable result, fittings included, after all collection
            // has finished.
            result.OfType<IMarkableObject>().ForEach((specFiltersInfo.SetMarkersToObject));
            return result;
        }

        protected virtual void AppendCanalGroupEquipment(IAcadNet net, IMountSystemBoM bom, DbCanalMountSystem mountSystem,
            ICanalGroupData canalGroupData, ISpecCanalCollectorContainer resultContainer)
        {
            bom.AppendDbObjects(net, mountSystem, canalGroupData, resultContainer);
        }

        protected abstract void CollectFittings(IAcadNet net, HashSet<IDbSpecificationObject> objList, 
            HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo,
            ISpecCanalCollectorContainer resultContainer);
    }
}
