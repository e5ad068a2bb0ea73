/*
 * Turns one area object into the specification entries it contributes and appends them to a list
 * the caller owns. The room, empty-room, floor and extractor classes call CollectSpecData once per
 * area object, so the rules for what each object contributes are kept in this one place.
 */
using System.Linq;
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model.BoM;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Canals.Canal;

namespace Prisarix.WireCommon.Reports
{
    public static class WireSpecObjectCollector
    {
        public static void CollectSpecData(List<IDbSpecificationObject> specificationObjects, IAreaObject areaObject)
        {
            // Both arguments must be non-null; the Guard calls throw otherwise.
            Guard.ThrowIf.Argument.IsNull(areaObject, nameof(areaObject));
            Guard.ThrowIf.Argument.IsNull(specificationObjects, nameof(specificationObjects));

            // Area contours contribute nothing, even when they also implement one of the
            // interfaces checked below.
            if (areaObject is IAreaContour)
            {
                return;
            }

            // A trace that is not vertical contributes its ScsCanal child, if GetChild finds one.
            if (areaObject is ITraceObject traceObject and not ITraceVertical)
            {
                if (traceObject.GetChild<SCS.ScsCanal>() is { } scsCanal)
                {
                    specificationObjects.Add(scsCanal);
                }
            }

            // A vertical trace first contributes one wrapper for each descendant segment that has
            // a canal, and then its direct IVerticalDbSpecObject children.
            if (areaObject is ITraceVertical)
            {
                AddVerticalSegments(areaObject, specificationObjects);

                var childSegment = areaObject.GetChildren<IVerticalDbSpecObject>();
                specificationObjects.AddRange(childSegment.ToArray());
            }

            // This check is independent of the trace cases, so a trace that is itself a
            // specification object is added too, after its children.
            if (areaObject is IDbSpecificationObject dbSpecObject)
            {
                specificationObjects.Add(dbSpecObject);
            }
        }

        private static void AddVerticalSegments(IAcadObject verticalTrace, ICollection<IDbSpecificationObject> specificationObjects)
        {
            foreach (var iVerticalStructSegment in verticalTrace.GetChildrenRecursively<IVerticalStructSegment>())
            {
                // Segments that are not IScsWireTraceSegment, or that have no canal, are skipped.
                if (iVerticalStructSegment is IScsWireTraceSegment traceSegment && traceSegment.Canal is not null)
                {
                    specificationObjects.Add(new ScsCanalSpecificationWrapper(traceSegment.Canal, traceSegment));
                }
            }
        }
    }
}
