// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Geometry;

namespace Autodesk.Revit.DB
{
    /// <summary>A closed polyhedron: planar faces whose normals point out of it.</summary>
    public class Solid : GeometryObject
    {
        private readonly List<PlanarFace> _faces;

        internal Solid(IEnumerable<PlanarFace> faces)
        {
            _faces = faces.ToList();
            // A solid built with inward faces is turned inside out, so that the volume is positive.
            if (SignedVolume() < 0)
                _faces = _faces.Select(f => f.Reversed()).ToList();
        }

        internal IReadOnlyList<PlanarFace> PlanarFaces => _faces;

        public FaceArray Faces => new FaceArray(_faces);

        /// <summary>
        /// Each face adds its own loops, so an edge shared by two faces is listed twice (24 for a
        /// box), whereas Revit's Solid.Edges lists each edge of the solid once (12 for a box).
        /// </summary>
        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                foreach (var face in _faces)
                    foreach (EdgeArray loop in face.EdgeLoops)
                        foreach (Edge edge in loop)
                            edges.Append(edge);
                return edges;
            }
        }

        public double Volume => Math.Abs(SignedVolume());
        public double SurfaceArea => _faces.Sum(f => f.Area);

        private double SignedVolume()
        {
            double volume = 0;
            foreach (var face in _faces)
            {
                var mesh = face.Triangulate();
                for (int i = 0; i < mesh.NumTriangles; i++)
                {
                    var t = mesh.get_Triangle(i);
                    volume += t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))) / 6;
                }
            }
            return volume;
        }

        public XYZ ComputeCentroid()
        {
            double volume = 0;
            var sum = XYZ.Zero;
            foreach (var face in _faces)
            {
                var mesh = face.Triangulate();
                for (int i = 0; i < mesh.NumTriangles; i++)
                {
                    var t = mesh.get_Triangle(i);
                    double v = t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))) / 6;
                    volume += v;
                    sum += (t.get_Vertex(0) + t.get_Vertex(1) + t.get_Vertex(2)) * (v / 4);
                }
            }
            return Math.Abs(volume) < 1e-12 ? XYZ.Zero : sum / volume;
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = _faces.SelectMany(f => f.Loops[0]).ToList();
            if (points.Count == 0)
                return new BoundingBoxXYZ { Enabled = false };
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }

        /// <summary>Whether the point is inside, by counting crossings of a ray with the faces.</summary>
        internal bool Contains(XYZ point)
        {
            var direction = new XYZ(0.5773502691896258, 0.5773502692021258, 0.5773502691771258);
            int crossings = 0;
            foreach (var face in _faces)
            {
                double denominator = face.FaceNormal.DotProduct(direction);
                if (Math.Abs(denominator) < 1e-12)
                    continue;
                double t = (face.Origin - point).DotProduct(face.FaceNormal) / denominator;
                if (t <= 0)
                    continue;
                if (face.IsInside(face.Plane.ToUV(point + direction * t)))
                    crossings++;
            }
            return crossings % 2 == 1;
        }

        /// <summary>The parts of the curve inside the solid.</summary>
        public SolidCurveIntersection IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options)
        {
            if (curve == null)
                throw new ArgumentNullException(nameof(curve));
            var mode = options?.ResultType ?? SolidCurveIntersectionMode.CurveSegmentsInside;
            var pieces = new List<Curve>();
            // Non-line curves are tessellated, so every returned piece is a straight Line, whereas
            // Revit returns segments that are parts of the input curve itself (an arc gives arc
            // pieces).
            var points = curve is Line ? (IList<XYZ>)new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) } : curve.Tessellate();
            for (int s = 0; s + 1 < points.Count; s++)
            {
                var a = points[s];
                var b = points[s + 1];
                var direction = b - a;
                var cuts = new List<double> { 0, 1 };
                foreach (var face in _faces)
                {
                    double denominator = face.FaceNormal.DotProduct(direction);
                    if (Math.Abs(denominator) < 1e-12)
                        continue;
                    double t = (face.Origin - a).DotProduct(face.FaceNormal) / denominator;
                    if (t > 1e-9 && t < 1 - 1e-9 && face.IsInside(face.Plane.ToUV(a + direction * t)))
                        cuts.Add(t);
                }
                cuts = cuts.Distinct().OrderBy(t => t).ToList();
                for (int i = 0; i + 1 < cuts.Count; i++)
                {
                    var p = a + direction * cuts[i];
                    var q = a + direction * cuts[i + 1];
                    if (p.DistanceTo(q) < 1e-9)
                        continue;
                    bool inside = Contains((p + q) / 2);
                    if (inside == (mode == SolidCurveIntersectionMode.CurveSegmentsInside))
                        pieces.Add(Line.CreateBound(p, q));
                }
            }
            return new SolidCurveIntersection(pieces);
        }

        internal Solid Transformed(Transform transform) => new Solid(_faces.Select(f => f.Transformed(transform)));

        internal bool IsConvex()
        {
            var points = _faces.SelectMany(f => f.Loops.SelectMany(l => l)).ToList();
            return _faces.All(f => points.All(p => f.Plane.SignedDistanceTo(p) <= 1e-7));
        }
    }

    public enum SolidCurveIntersectionMode { CurveSegmentsInside, CurveSegmentsOutside }

    public class SolidCurveIntersectionOptions
    {
        public SolidCurveIntersectionMode ResultType { get; set; } = SolidCurveIntersectionMode.CurveSegmentsInside;
    }

    public class SolidCurveIntersection : IEnumerable<Curve>
    {
        private readonly List<Curve> _segments;
        internal SolidCurveIntersection(List<Curve> segments) { _segments = segments; }
        public int SegmentCount => _segments.Count;
        public Curve GetCurveSegment(int index) => _segments[index];
        public IEnumerator<Curve> GetEnumerator() => _segments.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The material and graphics style given to the faces of a created solid.</summary>
    public class SolidOptions
    {
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
            MaterialId = materialId ?? ElementId.InvalidElementId;
            GraphicsStyleId = graphicsStyleId ?? ElementId.InvalidElementId;
        }

        public ElementId MaterialId { get; set; }
        public ElementId GraphicsStyleId { get; set; }
    }

    /// <summary>Builds solids from closed planar loops: extrusions, revolutions and blends (arcs are taken as polylines).</summary>
    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) =>
            CreateExtrusionGeometry(profileLoops, extrusionDir, extrusionDist, null);

        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions solidOptions)
        {
            if (profileLoops == null || profileLoops.Count == 0)
                throw new ArgumentException("No profile loops.", nameof(profileLoops));
            if (extrusionDist <= 0 || extrusionDir.IsZeroLength())
                throw new ArgumentException("The extrusion must have a direction and a positive distance.");
            var material = solidOptions?.MaterialId;
            var offset = extrusionDir.Normalize() * extrusionDist;
            var loops = OrientLoops(profileLoops, extrusionDir);
            var faces = new List<PlanarFace>
            {
                new PlanarFace(loops.Select(l => Enumerable.Reverse(l).ToList()).ToList(), material),
                new PlanarFace(loops.Select(l => l.Select(p => p + offset).ToList()).ToList(), material),
            };
            foreach (var loop in loops)
                for (int i = 0; i < loop.Count; i++)
                {
                    var a = loop[i];
                    var b = loop[(i + 1) % loop.Count];
                    faces.Add(new PlanarFace(new[] { new List<XYZ> { a, b, b + offset, a + offset } }, material));
                }
            return WithStyle(new Solid(faces), solidOptions);
        }

        public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle) =>
            CreateRevolvedGeometry(coordinateFrame, profileLoops, startAngle, endAngle, null);

        /// <summary>Revolves the loops about the frame's Z axis, in steps of at most 10 degrees.</summary>
        public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle, SolidOptions solidOptions)
        {
            if (endAngle <= startAngle || endAngle - startAngle > 2 * Math.PI + 1e-9)
                throw new ArgumentException("The angles must increase by at most a full turn.");
            var material = solidOptions?.MaterialId;
            bool full = endAngle - startAngle > 2 * Math.PI - 1e-9;
            int steps = Math.Max(3, (int)Math.Ceiling((endAngle - startAngle) / (Math.PI / 18)));
            var loops = profileLoops.Select(l => l.ToPolygon()).ToList();
            List<XYZ> Rotated(List<XYZ> loop, double angle) =>
                loop.Select(Transform.CreateRotationAtPoint(coordinateFrame.BasisZ, angle, coordinateFrame.Origin).OfPoint).ToList();
            var faces = new List<PlanarFace>();
            for (int k = 0; k < steps; k++)
            {
                double a0 = startAngle + (endAngle - startAngle) * k / steps;
                double a1 = startAngle + (endAngle - startAngle) * (k + 1) / steps;
                foreach (var loop in loops)
                {
                    var r0 = Rotated(loop, a0);
                    var r1 = Rotated(loop, a1);
                    for (int i = 0; i < loop.Count; i++)
                    {
                        int j = (i + 1) % loop.Count;
                        var quad = Polygon.RemoveDuplicates(new List<XYZ> { r0[i], r0[j], r1[j], r1[i] });
                        if (quad.Count >= 3 && Polygon.Area(quad) > 1e-12)
                            faces.Add(new PlanarFace(new[] { quad }, material));
                    }
                }
            }
            if (!full)
            {
                faces.Add(new PlanarFace(loops.Select(l => Rotated(l, startAngle)).ToList(), material));
                faces.Add(new PlanarFace(loops.Select(l => Enumerable.Reverse(Rotated(l, endAngle)).ToList()).ToList(), material));
            }
            return WithStyle(new Solid(faces), solidOptions);
        }

        public static Solid CreateBlendGeometry(CurveLoop firstLoop, CurveLoop secondLoop, ICollection<VertexPair> vertexPairs) =>
            CreateBlendGeometry(firstLoop, secondLoop, vertexPairs, null);

        /// <summary>Joins two loops of as many points, point to point (each side face split in two triangles).</summary>
        public static Solid CreateBlendGeometry(CurveLoop firstLoop, CurveLoop secondLoop, ICollection<VertexPair> vertexPairs, SolidOptions solidOptions)
        {
            var first = firstLoop.ToPolygon();
            var second = secondLoop.ToPolygon();
            if (first.Count != second.Count)
                throw new Exceptions.ArgumentException("The stand-in blends loops of as many vertices only.");
            var material = solidOptions?.MaterialId;
            // Only the first vertex pair is read, as one index shift for the whole loop, and any
            // further pairs are ignored, whereas Revit takes every given pair into account when
            // joining the loops.
            int shift = vertexPairs != null && vertexPairs.Count > 0 ? vertexPairs.First().SecondLoopIndex - vertexPairs.First().FirstLoopIndex : 0;
            var faces = new List<PlanarFace>
            {
                new PlanarFace(new[] { Enumerable.Reverse(first).ToList() }, material),
                new PlanarFace(new[] { second }, material),
            };
            int n = first.Count;
            for (int i = 0; i < n; i++)
            {
                var a = first[i];
                var b = first[(i + 1) % n];
                var c = second[((i + 1 + shift) % n + n) % n];
                var d = second[((i + shift) % n + n) % n];
                faces.Add(new PlanarFace(new[] { new List<XYZ> { a, b, c } }, material));
                faces.Add(new PlanarFace(new[] { new List<XYZ> { a, c, d } }, material));
            }
            return WithStyle(new Solid(faces), solidOptions);
        }

        /// <summary>Polygons of the loops, the largest counterclockwise about the direction and the rest (holes) clockwise.</summary>
        private static List<List<XYZ>> OrientLoops(IList<CurveLoop> profileLoops, XYZ direction)
        {
            var loops = profileLoops.Select(l => l.ToPolygon()).OrderByDescending(Polygon.Area).ToList();
            for (int i = 0; i < loops.Count; i++)
            {
                bool counterclockwise = Polygon.NewellNormal(loops[i]).DotProduct(direction) > 0;
                if (counterclockwise != (i == 0))
                    loops[i].Reverse();
            }
            return loops;
        }

        private static Solid WithStyle(Solid solid, SolidOptions options)
        {
            if (options != null)
                solid.GraphicsStyleId = options.GraphicsStyleId;
            return solid;
        }
    }

    public class VertexPair
    {
        public VertexPair(int firstLoopIndex, int secondLoopIndex)
        {
            FirstLoopIndex = firstLoopIndex;
            SecondLoopIndex = secondLoopIndex;
        }

        public int FirstLoopIndex { get; }
        public int SecondLoopIndex { get; }
    }

    public enum BooleanOperationsType { Union, Difference, Intersect }

    /// <summary>
    /// Booleans of the stand-in's polyhedra: a cut by a half-space, and an intersection with a convex solid (as
    /// cuts by its faces' planes). Unions and differences need a general kernel, which the stand-in does not have.
    /// </summary>
    public static class BooleanOperationsUtils
    {
        /// <summary>The part of the solid on the side of the plane its normal points to.</summary>
        public static Solid CutWithHalfSpace(Solid solid, Plane plane)
        {
            if (solid == null) throw new ArgumentNullException(nameof(solid));
            if (plane == null) throw new ArgumentNullException(nameof(plane));
            var faces = new List<PlanarFace>();
            var segments = new List<Tuple<XYZ, XYZ>>();
            foreach (var face in solid.PlanarFaces)
            {
                var loops = face.Loops.Select(l => Polygon.ClipToHalfSpace(l, plane)).Where(l => l.Count >= 3 && Polygon.Area(l) > 1e-12).ToList();
                if (loops.Count > 0 && Polygon.Area(face.Loops[0]) > 0 && Polygon.ClipToHalfSpace(face.Loops[0], plane).Count >= 3)
                    faces.Add(new PlanarFace(loops, face.MaterialElementId));
                foreach (var loop in face.Loops)
                    segments.AddRange(CrossingSegments(loop, plane));
            }
            var cap = CapLoops(segments, plane);
            if (cap.Count > 0)
                faces.AddRange(cap);
            if (faces.Count == 0)
                throw new Exceptions.InvalidOperationException("Nothing of the solid is left on that side of the plane.");
            return new Solid(faces);
        }

        /// <summary>
        /// Revit cuts the given solid in place and returns whether it succeeded, whereas this stub
        /// never changes the solid and always throws.
        /// </summary>
        public static bool CutWithHalfSpaceModifyingOriginalSolid(Solid solid, Plane plane) =>
            throw new Exceptions.InvalidOperationException("The stand-in's solids are immutable; use CutWithHalfSpace.");

        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (solid0 == null) throw new ArgumentNullException(nameof(solid0));
            if (solid1 == null) throw new ArgumentNullException(nameof(solid1));
            if (booleanType == BooleanOperationsType.Intersect && solid1.IsConvex())
            {
                var result = solid0;
                foreach (var face in solid1.PlanarFaces)
                    result = CutWithHalfSpace(result, Plane.CreateByNormalAndOrigin(face.FaceNormal.Negate(), face.Origin));
                return result;
            }
            throw new Exceptions.InvalidOperationException($"The stand-in cannot compute a {booleanType} of these solids (it has no general solid kernel).");
        }

        /// <summary>The segments where the plane crosses the polygon (crossing points along the plane's line, taken in pairs).</summary>
        private static IEnumerable<Tuple<XYZ, XYZ>> CrossingSegments(List<XYZ> loop, Plane plane)
        {
            var crossings = new List<XYZ>();
            for (int i = 0; i < loop.Count; i++)
            {
                var a = loop[i];
                var b = loop[(i + 1) % loop.Count];
                double da = plane.SignedDistanceTo(a), db = plane.SignedDistanceTo(b);
                if ((da > 1e-9 && db < -1e-9) || (da < -1e-9 && db > 1e-9))
                    crossings.Add(a + (b - a) * (da / (da - db)));
                else if (Math.Abs(da) <= 1e-9 && (plane.SignedDistanceTo(loop[(i + loop.Count - 1) % loop.Count]) > 1e-9) != (db > 1e-9) && Math.Abs(db) > 1e-9)
                    crossings.Add(a);
            }
            if (crossings.Count < 2)
                yield break;
            var direction = crossings[crossings.Count - 1] - crossings[0];
            var sorted = crossings.OrderBy(p => (p - crossings[0]).DotProduct(direction)).ToList();
            for (int i = 0; i + 1 < sorted.Count; i += 2)
                if (sorted[i].DistanceTo(sorted[i + 1]) > 1e-9)
                    yield return Tuple.Create(sorted[i], sorted[i + 1]);
        }

        /// <summary>Chains the cut segments into loops and makes the cap faces, facing away from the kept side.</summary>
        private static List<PlanarFace> CapLoops(List<Tuple<XYZ, XYZ>> segments, Plane plane)
        {
            var loops = new List<List<XYZ>>();
            var open = segments.ToList();
            while (open.Count > 0)
            {
                var loop = new List<XYZ> { open[0].Item1, open[0].Item2 };
                open.RemoveAt(0);
                bool extended = true;
                while (extended && !loop[0].IsAlmostEqualTo(loop[loop.Count - 1], 1e-7))
                {
                    extended = false;
                    var end = loop[loop.Count - 1];
                    for (int i = 0; i < open.Count; i++)
                    {
                        XYZ next = open[i].Item1.IsAlmostEqualTo(end, 1e-7) ? open[i].Item2 : open[i].Item2.IsAlmostEqualTo(end, 1e-7) ? open[i].Item1 : null;
                        if (next == null)
                            continue;
                        loop.Add(next);
                        open.RemoveAt(i);
                        extended = true;
                        break;
                    }
                }
                loop = Polygon.RemoveDuplicates(loop);
                if (loop.Count >= 3 && Polygon.Area(loop) > 1e-12)
                    loops.Add(loop);
            }
            var outward = plane.Normal.Negate();
            var cap = Plane.CreateByOriginAndBasis(plane.Origin, plane.XVec, plane.YVec.Negate());
            var uvLoops = loops.Select(l => l.Select(cap.ToUV).ToList()).ToList();
            var faces = new List<PlanarFace>();
            for (int i = 0; i < loops.Count; i++)
            {
                int depth = Enumerable.Range(0, loops.Count).Count(j => j != i && Polygon.Contains(uvLoops[j], uvLoops[i][0]));
                if (depth % 2 == 1)
                    continue;
                var outer = Oriented(loops[i], outward, true);
                var holes = Enumerable.Range(0, loops.Count)
                    .Where(j => j != i && Polygon.Contains(uvLoops[i], uvLoops[j][0])
                                && Enumerable.Range(0, loops.Count).Count(k => k != j && Polygon.Contains(uvLoops[k], uvLoops[j][0])) == depth + 1)
                    .Select(j => Oriented(loops[j], outward, false));
                faces.Add(new PlanarFace(new[] { outer }.Concat(holes).ToList(), null));
            }
            return faces;
        }

        private static List<XYZ> Oriented(List<XYZ> loop, XYZ normal, bool counterclockwise)
        {
            bool isCounterclockwise = Polygon.NewellNormal(loop).DotProduct(normal) > 0;
            return isCounterclockwise == counterclockwise ? loop : Enumerable.Reverse(loop).ToList();
        }
    }

    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) => solid.Transformed(transform);
        public static Solid Clone(Solid solid) => solid.Transformed(Transform.Identity);
        public static bool IsValidForTessellation(Solid solid) => solid.PlanarFaces.Count > 0;
    }

    /// <summary>The geometry of an element: its solids, curves, meshes and instances.</summary>
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;
        internal GeometryElement(IEnumerable<GeometryObject> objects) { _objects = objects.ToList(); }

        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(_objects.Select(o => TransformObject(o, transform)));

        internal static GeometryObject TransformObject(GeometryObject geometryObject, Transform transform)
        {
            switch (geometryObject)
            {
                case Solid solid: return solid.Transformed(transform);
                case Curve curve: return curve.CreateTransformed(transform);
                case Mesh mesh: return mesh.get_Transformed(transform);
                case GeometryInstance instance: return new GeometryInstance(instance.SymbolGeometry, transform.Multiply(instance.Transform));
                case PlanarFace face: return face.Transformed(transform);
                default: return geometryObject;
            }
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = new List<XYZ>();
            foreach (var o in _objects)
            {
                switch (o)
                {
                    case Solid solid:
                        var box = solid.GetBoundingBox();
                        if (box.Enabled) { points.Add(box.Min); points.Add(box.Max); }
                        break;
                    case Curve curve when curve.IsBound:
                        points.AddRange(curve.Tessellate());
                        break;
                    case Mesh mesh:
                        points.AddRange(mesh.Vertices);
                        break;
                    case GeometryInstance instance:
                        var inner = instance.GetInstanceGeometry().GetBoundingBox();
                        if (inner.Enabled) { points.Add(inner.Min); points.Add(inner.Max); }
                        break;
                }
            }
            if (points.Count == 0)
                return new BoundingBoxXYZ { Enabled = false };
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }

        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A symbol's geometry placed by a transform.</summary>
    public class GeometryInstance : GeometryObject
    {
        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            SymbolGeometry = symbolGeometry;
            Transform = transform;
        }

        internal GeometryElement SymbolGeometry { get; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => SymbolGeometry;
        public GeometryElement GetSymbolGeometry(Transform transform) => SymbolGeometry.GetTransformed(transform);
        public GeometryElement GetInstanceGeometry() => SymbolGeometry.GetTransformed(Transform);
        public GeometryElement GetInstanceGeometry(Transform transform) => SymbolGeometry.GetTransformed(transform.Multiply(Transform));
    }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
    }
}
