/*
 * Builds GraphicsInfo from a set of elements. Each element's mesh views are stored as Graphic
 * entries in a shared GraphicStorage, which returns an index for each one. The element then
 * becomes one GraphicElement per intersected level, carrying those indices, a level-relative
 * position and a rotation. The message queue is flushed before the loop and at every hundredth
 * element. On cancellation, or when nothing was produced, no result is returned.
 */
namespace Prisarix.RbimExchange.Export.Factories
{
    using System.Collections.Generic;
    using System.Linq;
    using RBim.RPlatform.General;
    using RBim.RPlatform.Types.Mechanical;
    using Data;
    using Extensions;
    using Prisarix.Extensions;
    using Geometry.Objects.Mesh;
    using Guard;
    using Interfaces;
    using Services;

    public sealed class GraphicsInfoFactory : IGraphicsInfoFactory
    {
        public bool TryCreate(
            IReadOnlyCollection<IRevitElement> revitElements,
            IReadOnlyList<IRevitLevel> revitLevels,
            IRevitDocument document,
            System.Action flushMessageQueue,
            System.Threading.CancellationToken token,
            out GraphicsInfo graphicsInfo)
        {
            ThrowIf.Argument.IsNullOrEmpty(revitElements, nameof(revitElements));
            ThrowIf.Argument.IsNullOrEmpty(revitLevels, nameof(revitLevels));
            ThrowIf.Argument.IsNull(document, nameof(document));
            ThrowIf.Argument.IsNull(flushMessageQueue, nameof(flushMessageQueue));

            var graphicStorage = new GraphicStorage();
            var graphicElements = GetGraphicElements(revitElements, revitLevels, graphicStorage, document, flushMessageQueue, token);

            // The cancellation check runs after the loop because GetGraphicElements returns a
            // partial list when cancelled. That partial list is discarded here rather than
            // exported.
            if (token.IsCancellationRequested)
            {
                graphicsInfo = null;
                return false;
            }

            var dictionary = graphicStorage.GetGraphics();

            // This fails when no element had both mesh views and a bounding box, or when no
            // graphics were stored.
            if (graphicElements.IsEmpty() || dictionary.IsEmpty())
            {
                graphicsInfo = null;
                return false;
            }

            graphicsInfo = new GraphicsInfo(graphicElements, dictionary);
            return true;
        }

        private IReadOnlyList<GraphicElement> GetGraphicElements(
            IEnumerable<IRevitElement> revitElements,
            IReadOnlyList<IRevitLevel> revitLevels,
            GraphicStorage graphicStorage,
            IRevitDocument document,
            System.Action flushMessageQueue,
            System.Threading.CancellationToken token)
        {
            var graphicElements = new List<GraphicElement>();
            var count = 0;
            flushMessageQueue();
            foreach (var revitElement in revitElements)
            {
                count++;
                // The count starts at 1, so inside the loop the queue is flushed at the 100th,
                // 200th element and so on.
                if (count % 100 == 0)
                {
                    flushMessageQueue();
                }

                if (token.IsCancellationRequested)
                {
                    return graphicElements;
                }

                var meshViews = revitElement.GetMeshViews(document);
                var elementBoundingBox = revitElement.BoundingBox;
                // Elements without a bounding box are skipped, because level intersection is
                // computed from the bounding box.
                if (meshViews.Any() && elementBoundingBox != null)
                {
                    // ToList runs each Add exactly once. The resulting indices are shared by every
                    // GraphicElement made for this element.
                    var graphicIndices = meshViews
                        .Select(meshView => graphicStorage.Add(new Graphic(meshView)))
                        .ToList();
                    graphicElements.AddRange(GetGraphicElements(revitElement, graphicIndices, revitLevels));
                }
            }

            return graphicElements;
        }

        private IEnumerable<GraphicElement> GetGraphicElements(
            IRevitElement revitElement,
            IReadOnlyList<int> graphicIndiсes,
            IReadOnlyList<IRevitLevel> orderedLevels)
        {
            var graphicElements = new List<GraphicElement>();
            // An element spanning two levels is emitted twice, with the same graphic indices and a
            // different level id and Z offset.
            foreach (var intersectedLevel in LevelUtils.GetIntersectedLevels(revitElement.BoundingBox, orderedLevels))
            {
                var position = revitElement.GetInstallationPoint();

                switch (revitElement)
                {
                    case IRevitFamilyInstance familyInstance:
                        var hasSymbolGeometry = familyInstance.TryGetSymbolGeometry(out var symbolGeometry);

                        RotationData rotationData;
                        if (hasSymbolGeometry)
                        {
                            var transform = familyInstance.GetTransform();
                            // Rotation comes from the transform basis only when symbol geometry is
                            // non-empty, matching the condition GetInstallationPoint uses for the
                            // transform origin.
                            rotationData = symbolGeometry.IsEmpty()
                                ? new RotationData()
                                : new RotationData(transform.BasisX, transform.BasisY, transform.BasisZ);
                        }
                        else
                        {
                            rotationData = new RotationData();
                        }

                        // Z is made relative to the level. For example, an installation Z of 3500
                        // mm on a level at 3000 mm gives 500.
                        var pointInMm = new Geometry.Objects.Point3D(position.X, position.Y, position.Z - intersectedLevel.Elevation.GetValueInMm().Value);
                        graphicElements.Add(new GraphicElement(revitElement.UniqueId, revitElement.CategoryName, intersectedLevel.UniqueId, graphicIndiсes, pointInMm, rotationData));
                        break;
                    default:
                        // Elements that are not family instances get X and Y of 0, Z equal to
                        // minus the level elevation, and no rotation. For example, a level at 3000
                        // mm gives Z of -3000.
                        var pointForElementsWithoutPoint = new Geometry.Objects.Point3D(0.0, 0.0, -intersectedLevel.Elevation.GetValueInMm().Value);
                        graphicElements.Add(new GraphicElement(revitElement.UniqueId, revitElement.CategoryName, intersectedLevel.UniqueId, graphicIndiсes, pointForElementsWithoutPoint, new RotationData()));
                        break;
                }
            }

            return graphicElements;
        }
    }
}
