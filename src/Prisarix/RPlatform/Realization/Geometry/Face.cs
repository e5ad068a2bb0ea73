/*
 * Adapts a host face to the IFace interface. It exposes point projection, normals, a bounding box,
 * triangulation and edge curves, converting host points and vectors to this library's value types.
 * The triangle methods build on Triangulate and read the resulting Mesh wrapper. When the host
 * returns no projection or mesh, the methods return null or an empty sequence instead of throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using BoundingBox3D = Prisarix.Geometry.Objects.BoundingBox3D;
using MeshTriangle = Prisarix.Geometry.Objects.Mesh.MeshTriangle;

namespace Prisarix.RPlatform.Realization.Geometry
{
    class Face : GeometryObject, IFace
    {
        public Autodesk.Revit.DB.Face RevitFace { get; }

        public Face(Autodesk.Revit.DB.Face revitFace) : base(revitFace)
        {
            Guard.ThrowIf.Argument.IsNull(revitFace, nameof(revitFace));
            RevitFace = revitFace;
        }

        /// <summary>
        /// True only when the host face is a PlanarFace; check this before reading PlanarFace,
        /// whose cast throws for other face kinds.
        /// </summary>
        public bool IsPlanarFace => RevitFace as Autodesk.Revit.DB.PlanarFace != null;

        /// <summary>
        /// A new wrapper is created on each access, so two reads give distinct objects.
        /// </summary>
        public IPlanarFace PlanarFace => new PlanarFace((Autodesk.Revit.DB.PlanarFace) RevitFace);

        /// <summary>
        /// Uses the same host projection as Project, but only tests whether a result exists.
        /// </summary>
        public bool HaveProjection(Position3D point)
        {
            return RevitFace.Project(point.ToXyz()) != null;
        }

        public IIntersectionResult Project(Position3D point)
        {
            var intersectionResult = RevitFace.Project(point.ToXyz());
            return intersectionResult != null ? new IntersectionResult(intersectionResult) : null;
        }

        public Vector3D ComputeNormal(IUvPoint point)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));
            return RevitFace.ComputeNormal(((UvPoint) point).RevitPoint).ToVector3D();
        }

        /// <summary>
        /// The host bounding box is in the face's UV parameter space; its min and max corners are
        /// evaluated on the face to get 3D points.
        /// </summary>
        public BoundingBox3D BoundingBox()
        {
            var bound = RevitFace.GetBoundingBox();
            var max = RevitFace.Evaluate(bound.Max);
            var min = RevitFace.Evaluate(bound.Min);
            return new BoundingBox3D(max.ToPosition3D(), min.ToPosition3D());
        }

        public IMesh Triangulate()
        {
            // A null host mesh becomes null, so callers must check before using the result.
            var mesh = RevitFace.Triangulate();
            return mesh != null ? new Mesh(mesh) : null;
        }

        public IMesh Triangulate(double levelOfDetail)
        {
            var mesh = RevitFace.Triangulate(levelOfDetail);
            return mesh != null ? new Mesh(mesh) : null;
        }

        /// <summary>
        /// All edge loops are flattened into one list in host order, so the boundaries between
        /// outer and inner loops are lost.
        /// </summary>
        public IEnumerable<ICurve> GetCurves()
        {
            var curves = new List<ICurve>();
            foreach (var curveLoop in RevitFace.GetEdgesAsCurveLoops())
            {
                curveLoop.ForEach(c => { curves.Add(new Curve(c)); });
            }

            return curves;
        }

        public IEnumerable<MeshTriangle> GetTriangles()
        {
            var mesh = Triangulate();
            // When Triangulate returns null, mesh?.TrianglesCount is null and i < null is false,
            // so the sequence is empty instead of throwing.
            for (var i = 0; i < mesh?.TrianglesCount; i++)
            {
                var vertices = mesh.GetTriangle(i);
                yield return new MeshTriangle(vertices[0].ToVector(), vertices[1].ToVector(), vertices[2].ToVector());
            }
        }

        public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
        {
            var dictionary = new Dictionary<int, ReadOnlyCollection<MeshTriangle>>();
            // The whole face has one material, so the dictionary always holds exactly one entry:
            // that material's integer id mapped to all of the face's triangles.
            var key = RevitFace.MaterialElementId.IntegerValue;
            var value = GetTriangles().ToList().AsReadOnly();
            dictionary.Add(key, value);
            return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dictionary);
        }
    }
}
