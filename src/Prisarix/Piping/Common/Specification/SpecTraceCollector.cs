/*
 * Expands root specification objects into extra specification entries. For each TbTrace it creates
 * one object per nonzero segment length of each thread; the object has the type mapped from the
 * trace's DbIdType, the thread's DbId, and the segment length as SpecCount. It also adds each
 * thread's insulation reference. For a TbVerticalTrace it adds the child report objects that pass
 * the filters. Other root objects add nothing, and the root objects themselves are not put into
 * the result.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Specification
{
    public sealed class SpecTraceCollector : IExtraObjectCollector
    {
        HashSet<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(
            Acad.IAcadNet net,
            HashSet<IDbSpecificationObject> rootObjs,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            return GetRecursiveObjects(net, rootObjs, specFiltersInfo);
        }

        private HashSet<IDbSpecificationObject> GetRecursiveObjects(Acad.IAcadNet net, HashSet<IDbSpecificationObject> rootObjs, IMarkersFiltersInfo specFiltersInfo)
        {
            var allObjs = new HashSet<IDbSpecificationObject>();
            foreach (var dbObj in rootObjs)
            {
                var subSpecObjType = (System.Type)null;
                // dbIds and specCounts are filled together, so entry i of each describes one
                // object to create.
                var dbIds = new List<int>();
                var specCounts = new List<double>();
                if (dbObj is TbTrace trace)
                {
                    // When this mapping gives null, the creation loop below is skipped for the
                    // trace. The thread lengths are still gathered and its insulation references
                    // are still added.
                    subSpecObjType = SpecTableCache.GetRefToDbObjectType(trace.DbIdType);
                    foreach (var thread in trace.Threads)
                    {
                        AddTubeToSpec(thread.SystemId, thread.DbId, trace, thread.ThreadId, dbIds, specCounts);
                        if (thread.InsulationSpecRef != null)
                        {
                            allObjs.Add(thread.InsulationSpecRef);
                        }
                    }
                }
                else if (dbObj is TbVerticalTrace vTrace)
                {
                    allObjs.UnionWith(vTrace.GetChildReportObjects(specFiltersInfo));
                }

                if (subSpecObjType != null)
                {
                    for (var i = 0; i < dbIds.Count; i++)
                    {
                        var dbId = dbIds[i];
                        var specCount = specCounts[i];
                        // Each object is created through the net's factory. An instance that is
                        // not an IDbSpecificationObject is dropped without error.
                        if (net.ObjectFactory.CreateObjectInstance(subSpecObjType) is IDbSpecificationObject specObj)
                        {
                            ((IDbIdProvider)specObj).DbId = dbId;
                            specObj.SpecCount = specCount;
                            allObjs.Add(specObj);
                        }
                    }
                }
            }

            return allObjs;
        }

        private static void AddTubeToSpec(int systemId, int dbId, TbTrace trace, string threadId, List<int> dbIds, List<double> specCounts)
        {
            // A trace not marked for specification adds no lengths. Its insulation references are
            // still added by the caller.
            if (!trace.IsSpec)
            {
                return;
            }

            var wsService = CwPlatform.ResolveNotNull<IWaterSystemService>();
            // A system id that the service does not resolve also adds no lengths.
            var system = wsService.GetSystem(systemId);

            if (system != null)
            {
                // One length per thread extension segment. A segment from (0,0,0) to (3,4,0) gives
                // 5; lengths that are zero within epsilon, or NaN, are left out.
                var lengths = trace
                    .GetThreadExtensions(threadId)
                    .Select(segment => (segment.EndPoint - segment.StartPoint).Length())
                    .Where(length => !length.EqualsWithEpsilon(0) && !double.IsNaN(length));

                foreach (var length in lengths)
                {
                    // The same DbId is repeated for each segment, so a thread with three segments
                    // yields three objects, not one summed length.
                    dbIds.Add(dbId);
                    specCounts.Add(length);
                }
            }
        }
    }
}
