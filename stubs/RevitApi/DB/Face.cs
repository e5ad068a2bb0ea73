// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Geometry;

namespace Autodesk.Revit.DB
{
    /// <summary>A bounded surface of a solid. The stand-in's solids have planar faces only.</summary>
    public abstract class Face : GeometryObject
    {
        public abstract double Area { get; }
        public abstract EdgeArrayArray EdgeLoops { get; }
        public ElementId MaterialElementId { get; internal set; } = ElementId.InvalidElementId;
        public Reference Reference { get; internal set; }
        /// <summary>
        /// Always false in this stub, whereas Revit reports true for a face that is two-sided.
        /// </summary>
        public bool IsTwoSided => false;
        /// <summary>
        /// Always true in this stub, whereas in Revit it is false where the face's normal runs
        /// against the orientation of its underlying surface.
        /// </summary>
        public bool OrientationMatchesSurfaceOrientation => true;

        public abstract XYZ Evaluate(UV params_);
        public abstract XYZ ComputeNormal(UV point);
        public abstract BoundingBoxUV GetBoundingBox();
        public abstract bool IsInside(UV point);
        public abstract IntersectionResult Project(XYZ point);
        public abstract Mesh Triangulate(double levelOfDetail);
        public Mesh Triangulate() => Triangulate(0.5);
        public abstract IList<CurveLoop> GetEdgesAsCurveLoops();
    }

    /// <summary>A planar face: an outer loop and hole loops of points; the normal follows the outer loop's winding.</summary>
    public class PlanarFace : Face
    {
        private readonly List<List<XYZ>> _loops;
        private readonly Plane _plane;

        internal PlanarFace(IList<List<XYZ>> loops, ElementId materialId)
        {
            _loops = loops.Select(l => Polygon.RemoveDuplicates(l)).Where(l => l.Count >= 3).ToList();
            if (_loops.Count == 0)
                throw new ArgumentException("A face needs a loop of at least three points.");
            var normal = Polygon.NewellNormal(_loops[0]);
            if (normal.GetLength() < Polygon.Tolerance)
                throw new ArgumentException("The face's outer loop has no area.");
            var plane = Plane.CreateByNormalAndOrigin(normal, _loops[0][0]);
            _plane = Plane.CreateByOriginAndBasis(_loops[0][0], plane.XVec, plane.YVec);
            MaterialElementId = materialId ?? ElementId.InvalidElementId;
        }

        internal IReadOnlyList<List<XYZ>> Loops => _loops;
        internal Plane Plane => _plane;

        public XYZ FaceNormal => _plane.Normal;
        public XYZ Origin => _plane.Origin;
        public XYZ XVector => _plane.XVec;
        public XYZ YVector => _plane.YVec;

        public override double Area => Polygon.Area(_loops[0]) - _loops.Skip(1).Sum(Polygon.Area);

        public override EdgeArrayArray EdgeLoops
        {
            get
            {
                var loops = new EdgeArrayArray();
                foreach (var loop in _loops)
                {
                    var edges = new EdgeArray();
                    for (int i = 0; i < loop.Count; i++)
                        edges.Append(new Edge(this, Line.CreateBound(loop[i], loop[(i + 1) % loop.Count])));
                    loops.Append(edges);
                }
                return loops;
            }
        }

        public override XYZ Evaluate(UV params_) => _plane.Evaluate(params_);
        public override XYZ ComputeNormal(UV point) => FaceNormal;

        public override BoundingBoxUV GetBoundingBox()
        {
            var uvs = _loops[0].Select(_plane.ToUV).ToList();
            return new BoundingBoxUV(uvs.Min(p => p.U), uvs.Min(p => p.V), uvs.Max(p => p.U), uvs.Max(p => p.V));
        }

        public override bool IsInside(UV point) =>
            Polygon.Contains(_loops[0].Select(_plane.ToUV).ToList(), point)
            && !_loops.Skip(1).Any(h => Polygon.Contains(h.Select(_plane.ToUV).ToList(), point));

        /// <summary>The foot of the perpendicular from the point, or null when it falls outside the face.</summary>
        public override IntersectionResult Project(XYZ point)
        {
            var uv = _plane.ToUV(point);
            if (!IsInside(uv) && !OnBoundary(point))
                return null;
            var foot = _plane.Evaluate(uv);
            return new IntersectionResult { XYZPoint = foot, UVPoint = uv, Distance = foot.DistanceTo(point) };
        }

        private bool OnBoundary(XYZ point)
        {
            var foot = _plane.Evaluate(_plane.ToUV(point));
            foreach (var loop in _loops)
                for (int i = 0; i < loop.Count; i++)
                    if (Line.CreateBound(loop[i], loop[(i + 1) % loop.Count]).Distance(foot) < 1e-9)
                        return true;
            return false;
        }

        /// <summary>
        /// The level of detail is ignored here, whereas Revit uses it to choose how finely to
        /// triangulate.
        /// </summary>
        public override Mesh Triangulate(double levelOfDetail)
        {
            var outer = _loops[0].Select(_plane.ToUV).ToList();
            var holes = _loops.Skip(1).Select(l => l.Select(_plane.ToUV).ToList()).ToList();
            var triangles = Polygon.Triangulate(outer, holes, out var vertices);
            var points = vertices.Select(_plane.Evaluate).ToList();
            return new Mesh(points, triangles, MaterialElementId);
        }

        public override IList<CurveLoop> GetEdgesAsCurveLoops() =>
            _loops.Select(loop => CurveLoop.Create(Enumerable.Range(0, loop.Count)
                .Select(i => (Curve)Line.CreateBound(loop[i], loop[(i + 1) % loop.Count])).ToList())).ToList();

        internal PlanarFace Transformed(Transform transform)
        {
            var loops = _loops.Select(l => l.Select(transform.OfPoint).ToList()).ToList();
            if (transform.HasReflection)
                loops = loops.Select(l => Enumerable.Reverse(l).ToList()).ToList();
            return new PlanarFace(loops, MaterialElementId);
        }

        internal PlanarFace Reversed() => new PlanarFace(_loops.Select(l => Enumerable.Reverse(l).ToList()).ToList(), MaterialElementId);
    }

    /// <summary>An edge of a face: a line segment of one of its loops.</summary>
    public class Edge : GeometryObject
    {
        private readonly Face _face;
        private readonly Curve _curve;

        internal Edge(Face face, Curve curve)
        {
            _face = face;
            _curve = curve;
        }

        public double ApproximateLength => _curve.Length;
        /// <summary>
        /// Gives the reference of the face the edge came from, whereas Revit gives an edge its own
        /// reference.
        /// </summary>
        public Reference Reference => _face.Reference;
        public Curve AsCurve() => _curve;
        /// <summary>
        /// The face argument is ignored and the curve comes back as stored, whereas Revit orients
        /// the curve to follow the loop direction of the given face.
        /// </summary>
        public Curve AsCurveFollowingFace(Face faceForDir) => _curve;
        public XYZ Evaluate(double param) => _curve.Evaluate(param, true);
        public IList<XYZ> Tessellate() => _curve.Tessellate();
        /// <summary>
        /// Index 1 gives null here, whereas Revit gives the second face that the edge bounds; each
        /// stub edge knows only the face whose loop made it.
        /// </summary>
        public Face GetFace(int index) => index == 0 ? _face : null;
    }

    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> _items = new List<Edge>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public void Append(Edge item) => _items.Add(item);
        public Edge get_Item(int index) => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> _items = new List<EdgeArray>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public void Append(EdgeArray item) => _items.Add(item);
        public EdgeArray get_Item(int index) => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class FaceArray : IEnumerable
    {
        private readonly List<Face> _items = new List<Face>();
        internal FaceArray(IEnumerable<Face> faces) { _items.AddRange(faces); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public Face get_Item(int index) => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>Triangles over shared vertices.</summary>
    public class Mesh : GeometryObject
    {
        private readonly List<XYZ> _vertices;
        private readonly List<int[]> _triangles;

        internal Mesh(List<XYZ> vertices, List<int[]> triangles, ElementId materialId)
        {
            _vertices = vertices;
            _triangles = triangles;
            MaterialElementId = materialId ?? ElementId.InvalidElementId;
        }

        public int NumTriangles => _triangles.Count;
        public IList<XYZ> Vertices => _vertices.ToList();
        public ElementId MaterialElementId { get; }
        /// <summary>
        /// Always false in this stub, whereas Revit reports whether the mesh is closed.
        /// </summary>
        public bool IsClosed => false;

        public MeshTriangle get_Triangle(int index) =>
            new MeshTriangle(_triangles[index].Select(i => _vertices[i]).ToArray(), _triangles[index]);

        public Mesh get_Transformed(Transform transform) => new Mesh(_vertices.Select(transform.OfPoint).ToList(), _triangles, MaterialElementId);
    }

    public class MeshTriangle
    {
        private readonly XYZ[] _vertices;
        private readonly int[] _indices;
        internal MeshTriangle(XYZ[] vertices, int[] indices) { _vertices = vertices; _indices = indices; }
        public XYZ get_Vertex(int idx) => _vertices[idx];
        public int get_Index(int idx) => _indices[idx];
    }
}
