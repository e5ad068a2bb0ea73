/*
 * Derives export data from an element: one installation point in millimetres, and its triangles
 * grouped into mesh views by material id. The installation point comes from the transform origin
 * for family instances whose symbol geometry is not empty. For other elements it comes from a
 * location point or from the lowest point of a location curve. In every other case it is the
 * origin. Mesh views are gathered by collecting the element's geometry objects and skipping
 * lighting-fixture light sources. Nested geometry instances are walked with a stack, and triangles
 * of the same material are merged into a single MeshView.
 */
namespace Prisarix.RbimExchange.Export.Extensions
{
    using System.Collections.Generic;
    using System.Linq;
    using RBim.RPlatform.General;
    using RBim.RPlatform.Geometry;
    using Data;
    using Prisarix.Extensions;
    using Geometry.Objects;
    using Geometry.Objects.Mesh;

    internal static class RevitElementExtensions
    {
        internal static Point3D GetInstallationPoint(this IRevitElement revitElement)
        {
            switch (revitElement)
            {
                case IRevitFamilyInstance familyInstance:
                    // A family instance without a geometry instance, or with a null symbol
                    // geometry, is placed at the origin.
                    var isSucceed = RevitFamilyInstanceExtensions.TryGetSymbolGeometry(familyInstance, out var symbolGeometry);
                    if (!isSucceed)
                    {
                        return Point3D.Zero;
                    }

                    // Empty symbol geometry also falls back to the origin, so the transform origin
                    // is used only when there is real symbol geometry. GraphicsInfoFactory applies
                    // the same test when it picks rotation.
                    return symbolGeometry.IsEmpty() ? Point3D.Zero : familyInstance.GetTransform().Origin.ToPointInMm();
                default:
                    var revitElementLocation = revitElement.Location;
                    switch (revitElementLocation)
                    {
                        case IRevitLocationPoint locationPoint:
                            var locationPosition = locationPoint.Position;
                            return new Point3D(locationPosition.X.GetValueInMm().Value, locationPosition.Y.GetValueInMm().Value, locationPosition.Z.GetValueInMm().Value);
                        case IRevitLocationCurve locationCurve:
                            // The curve point with the smallest Z in millimetres is chosen, so a
                            // sloped curve is placed at its lower end.
                            var position = locationCurve.Curve.GetPoints().ElementWithMin(p => p.Z.GetValueInMm().Value);
                            if (position == null)
                            {
                                return Point3D.Zero;
                            }

                            return new Point3D(position.X.GetValueInMm().Value, position.Y.GetValueInMm().Value, position.Z.GetValueInMm().Value);
                        default:
                            return Point3D.Zero;
                    }
            }
        }

        /// <summary>
        /// Each material id ends up as one MeshView across all of the element's geometry objects.
        /// For example, triangles of material 5 from two different solids land in the same view.
        /// </summary>
        internal static IReadOnlyList<MeshView> GetMeshViews(this IRevitElement revitElement, IRevitDocument document)
        {
            var meshViews = new Dictionary<int, MeshView>();
            foreach (var geometryObject in GetGeometryObjects(revitElement))
            {
                var builtInParameter = geometryObject.GetGraphicStyleCategory(document);
                // Geometry whose graphic style category is the lighting fixture source is left
                // out. The validity check keeps objects with no category from being compared.
                if (builtInParameter.IsValid && builtInParameter.Equals(document.Application.BuiltInCategories.LightingFixtureSource))
                {
                    continue;
                }

                // Per-object views are merged again by material id into the element-wide
                // dictionary.
                var currentMeshViews = GetMeshViews(geometryObject);
                foreach (var mesh in currentMeshViews)
                {
                    FillMeshViewsDictionary(meshViews, mesh.MaterialId, mesh.Triangles);
                }
            }

            return meshViews.Values.ToList();
        }

        private static IEnumerable<IGeometryObject> GetGeometryObjects(IRevitElement revitElement)
        {
            var geometryObjects = new List<IGeometryObject>();
            switch (revitElement)
            {
                case IRevitFamilyInstance elementInstance:
                    var hasSymbolGeometry = elementInstance.TryGetSymbolGeometry(out var symbolGeometry);
                    if (hasSymbolGeometry)
                    {
                        // When the symbol geometry is empty, the element's own geometry is used
                        // instead. Geometry instances are dropped from it, so the stack walk does
                        // not descend into them.
                        geometryObjects.AddRange(symbolGeometry.IsEmpty()
                            ? revitElement.GetGeometry().Where(geometryObject => !(geometryObject is IGeometryInstance))
                            : symbolGeometry);
                    }
                    else
                    {
                        // Without symbol geometry the list stays empty, so the element yields no
                        // mesh views.
                        return geometryObjects;
                    }

                    break;
                default:
                    geometryObjects = revitElement.GetGeometry().ToList();
                    break;
            }

            return geometryObjects;
        }

        private static IEnumerable<MeshView> GetMeshViews(IGeometryObject geometryObject)
        {
            var meshViews = new Dictionary<int, MeshView>();
            var stack = new Stack<IGeometryObject>();
            stack.Push(geometryObject);

            // Depth-first walk: a geometry instance pushes its symbol geometry, or nothing if that
            // is null. Triangle-bearing objects are merged, and every other type is ignored.
            while (stack.Any())
            {
                geometryObject = stack.Pop();
                switch (geometryObject)
                {
                    case IGeometryInstance geometryInstance:
                        var symbolGeometry = geometryInstance.GetSymbolGeometry();
                        symbolGeometry?.ForEach(item => stack.Push(item));
                        break;
                    case IComposedOfTriangles composedOfTriangles:
                        FillMeshViewsDictionary(meshViews, composedOfTriangles.GetTrianglesWithMaterialId());
                        break;
                    default:
                        break;
                }
            }

            return meshViews.Values;
        }

        private static void FillMeshViewsDictionary(
            IDictionary<int, MeshView> meshes,
            IReadOnlyDictionary<int, System.Collections.ObjectModel.ReadOnlyCollection<MeshTriangle>> trianglesWithMaterials)
        {
            foreach (var trianglesWithMaterial in trianglesWithMaterials)
            {
                var materialId = trianglesWithMaterial.Key;
                var triangles = trianglesWithMaterial.Value;

                FillMeshViewsDictionary(meshes, materialId, triangles);
            }
        }

        /// <summary>
        /// Shared by both merge paths, so the same material id always maps to one MeshView that
        /// keeps accumulating triangles.
        /// </summary>
        private static void FillMeshViewsDictionary(IDictionary<int, MeshView> meshes, int materialId, IReadOnlyCollection<MeshTriangle> triangles)
        {
            // Empty triangle sets never create a dictionary entry, so no material ends up with an
            // empty MeshView.
            if (triangles.IsEmpty())
            {
                return;
            }

            if (!meshes.TryGetValue(materialId, out var meshView))
            {
                meshView = new MeshView(materialId);
                meshes.Add(materialId, meshView);
            }

            meshView.AddTriangles(triangles);
        }
    }
}
