// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum Visibility { Visible, Invisible }

    /// <summary>A piece of geometry.</summary>
    public abstract class GeometryObject
    {
        private static int _lastId;

        protected GeometryObject() { Id = System.Threading.Interlocked.Increment(ref _lastId); }

        public int Id { get; }
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public Visibility Visibility { get; internal set; } = Visibility.Visible;
        public bool IsElementGeometry => true;
    }

    /// <summary>A reference to an element or to a piece of its geometry.</summary>
    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element?.Id ?? throw new ArgumentNullException(nameof(element));
        }

        internal Reference(ElementId elementId, GeometryObject geometryObject, XYZ globalPoint)
        {
            ElementId = elementId;
            GeometryObject = geometryObject;
            GlobalPoint = globalPoint;
        }

        public ElementId ElementId { get; }
        public ElementId LinkedElementId => ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; }
        public UV UVPoint => GeometryObject is Face face && GlobalPoint != null ? face.Project(GlobalPoint)?.UVPoint : null;
        public ElementReferenceType ElementReferenceType => GeometryObject is Face ? ElementReferenceType.REFERENCE_TYPE_SURFACE
            : GeometryObject is Curve || GeometryObject is Edge ? ElementReferenceType.REFERENCE_TYPE_LINEAR : ElementReferenceType.REFERENCE_TYPE_NONE;
        internal GeometryObject GeometryObject { get; }

        public string ConvertToStableRepresentation(Document document) => $"{document.GetElement(ElementId)?.UniqueId}:{GeometryObject?.Id ?? 0}";
    }

    public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE, REFERENCE_TYPE_FOREIGN, REFERENCE_TYPE_INSTANCE, REFERENCE_TYPE_CUT_EDGE, REFERENCE_TYPE_MESH }

    /// <summary>The nearest point found by a projection, with its parameters and distance.</summary>
    public class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
        public UV UVPoint { get; internal set; }
        public double Parameter { get; internal set; }
        public double Distance { get; internal set; }
        public Edge EdgeObject { get; internal set; }
        public double EdgeParameter { get; internal set; }
    }

    /// <summary>A bounded or unbounded curve, parameterized by length (lines) or angle (arcs).</summary>
    public abstract class Curve : GeometryObject
    {
        protected Curve(double start, double end, bool isBound)
        {
            Start = start;
            End = end;
            IsBound = isBound;
        }

        internal double Start { get; }
        internal double End { get; }
        public bool IsBound { get; }
        public bool IsCyclic => false;
        public Reference Reference { get; internal set; }

        public double GetEndParameter(int index)
        {
            EnsureBound();
            return index == 0 ? Start : index == 1 ? End : throw new ArgumentOutOfRangeException(nameof(index));
        }

        public XYZ GetEndPoint(int index) => Point(GetEndParameter(index));

        public XYZ Evaluate(double parameter, bool normalized) =>
            Point(normalized ? Start + parameter * (End - Start) : parameter);

        public double ComputeRawParameter(double normalizedParameter) => Start + normalizedParameter * (End - Start);
        public double ComputeNormalizedParameter(double rawParameter) => (rawParameter - Start) / (End - Start);

        public abstract double Length { get; }
        public double ApproximateLength => Length;

        internal abstract XYZ Point(double parameter);

        /// <summary>The curve as points: the ends for a line, steps of at most 5 degrees for an arc.</summary>
        public virtual IList<XYZ> Tessellate()
        {
            EnsureBound();
            return new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };
        }

        /// <summary>The point of the curve nearest to the given point.</summary>
        public IntersectionResult Project(XYZ point)
        {
            double parameter = NearestParameter(point);
            var nearest = Point(parameter);
            return new IntersectionResult { XYZPoint = nearest, Parameter = parameter, Distance = nearest.DistanceTo(point) };
        }

        public double Distance(XYZ point) => Project(point).Distance;

        internal abstract double NearestParameter(XYZ point);

        public abstract Curve CreateTransformed(Transform transform);
        public abstract Curve CreateReversed();
        public abstract Curve Clone();

        public void MakeBound(double startParameter, double endParameter) =>
            throw new Exceptions.InvalidOperationException("The stand-in's curves are immutable; create a bound curve instead.");

        protected void EnsureBound()
        {
            if (!IsBound)
                throw new Exceptions.InvalidOperationException("The curve is unbound.");
        }
    }

    /// <summary>A straight line: origin plus parameter times the unit direction.</summary>
    public class Line : Curve
    {
        private Line(XYZ origin, XYZ direction, double start, double end, bool isBound) : base(start, end, isBound)
        {
            Origin = origin;
            Direction = direction;
        }

        public XYZ Origin { get; }
        public XYZ Direction { get; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double length = endpoint1.DistanceTo(endpoint2);
            if (length < 1e-9)
                throw new Exceptions.ArgumentsInconsistentException("The two points are too close to make a line.");
            return new Line(endpoint1, (endpoint2 - endpoint1).Normalize(), 0, length, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction)
        {
            if (direction.IsZeroLength())
                throw new ArgumentException("The direction is zero.", nameof(direction));
            return new Line(origin, direction.Normalize(), double.NegativeInfinity, double.PositiveInfinity, false);
        }

        public override double Length => IsBound ? End - Start : double.PositiveInfinity;
        internal override XYZ Point(double parameter) => Origin + Direction * parameter;

        internal override double NearestParameter(XYZ point)
        {
            double t = (point - Origin).DotProduct(Direction);
            return IsBound ? Math.Max(Start, Math.Min(End, t)) : t;
        }

        public override Curve CreateTransformed(Transform transform) => IsBound
            ? CreateBound(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1)))
            : CreateUnbound(transform.OfPoint(Origin), transform.OfVector(Direction));

        public override Curve CreateReversed() => IsBound ? CreateBound(GetEndPoint(1), GetEndPoint(0)) : CreateUnbound(Origin, -Direction);
        public override Curve Clone() => new Line(Origin, Direction, Start, End, IsBound);
    }

    /// <summary>A circular arc: center + radius (cos a XDirection + sin a YDirection), a from start to end angle.</summary>
    public class Arc : Curve
    {
        private Arc(XYZ center, double radius, XYZ xDirection, XYZ yDirection, double start, double end) : base(start, end, true)
        {
            Center = center;
            Radius = radius;
            XDirection = xDirection.Normalize();
            YDirection = yDirection.Normalize();
            Normal = XDirection.CrossProduct(YDirection).Normalize();
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal { get; }

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            if (radius <= 0)
                throw new ArgumentOutOfRangeException(nameof(radius));
            if (endAngle <= startAngle)
                throw new ArgumentException("The end angle must be greater than the start angle.", nameof(endAngle));
            return new Arc(plane.Origin, radius, plane.XVec, plane.YVec, startAngle, endAngle);
        }

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            new Arc(center, radius, xAxis, yAxis, startAngle, endAngle);

        /// <summary>The arc from end0 to end1 through the point on the arc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            var a = pointOnArc - end0;
            var b = end1 - end0;
            var normal = a.CrossProduct(b);
            if (normal.IsZeroLength())
                throw new Exceptions.ArgumentsInconsistentException("The three points lie on one line.");
            // The circumcenter of the triangle end0, pointOnArc, end1.
            var center = end0 + (normal.CrossProduct(a) * b.DotProduct(b) + b.CrossProduct(normal) * a.DotProduct(a)) / (2 * normal.DotProduct(normal));
            double radius = center.DistanceTo(end0);
            var x = (end0 - center).Normalize();
            // Orient the arc so that it runs from end0 through pointOnArc to end1.
            var n = normal.Normalize().Negate();
            var y = n.CrossProduct(x).Normalize();
            double Angle(XYZ p)
            {
                var d = p - center;
                double angle = Math.Atan2(d.DotProduct(y), d.DotProduct(x));
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
            double mid = Angle(pointOnArc), end = Angle(end1);
            if (mid > end)
            {
                y = y.Negate();
                mid = Angle(pointOnArc);
                end = Angle(end1);
            }
            return new Arc(center, radius, x, y, 0, end);
        }

        public override double Length => Radius * (End - Start);
        internal override XYZ Point(double parameter) => Center + (XDirection * Math.Cos(parameter) + YDirection * Math.Sin(parameter)) * Radius;

        internal override double NearestParameter(XYZ point)
        {
            var d = point - Center;
            double angle = Math.Atan2(d.DotProduct(YDirection), d.DotProduct(XDirection));
            while (angle < Start) angle += 2 * Math.PI;
            while (angle > Start + 2 * Math.PI) angle -= 2 * Math.PI;
            if (angle <= End)
                return angle;
            return Point(Start).DistanceTo(point) <= Point(End).DistanceTo(point) ? Start : End;
        }

        public override IList<XYZ> Tessellate()
        {
            int steps = Math.Max(1, (int)Math.Ceiling((End - Start) / (Math.PI / 36)));
            return Enumerable.Range(0, steps + 1).Select(i => Point(Start + (End - Start) * i / steps)).ToList();
        }

        public override Curve CreateTransformed(Transform transform) =>
            new Arc(transform.OfPoint(Center), transform.OfVector(XDirection * Radius).GetLength(), transform.OfVector(XDirection), transform.OfVector(YDirection), Start, End);

        public override Curve CreateReversed() => new Arc(Center, Radius, XDirection, YDirection.Negate(), -End, -Start);
        public override Curve Clone() => new Arc(Center, Radius, XDirection, YDirection, Start, End);
    }

    /// <summary>A chain of curves, each starting where the one before ends.</summary>
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves = new List<Curve>();

        public CurveLoop() { }

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var curve in curves ?? throw new ArgumentNullException(nameof(curves)))
                loop.Append(curve);
            return loop;
        }

        public static CurveLoop CreateViaCopy(CurveLoop original) => Create(original._curves.Select(c => c.Clone()).ToList());

        public void Append(Curve curve)
        {
            if (curve == null || !curve.IsBound)
                throw new ArgumentException("Only bound curves make a loop.", nameof(curve));
            if (_curves.Count > 0 && !_curves[_curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0), 1e-6))
                throw new ArgumentException("The curve does not start where the loop ends.", nameof(curve));
            _curves.Add(curve);
        }

        public int NumberOfCurves() => _curves.Count;

        public bool IsOpen() => _curves.Count == 0 || !_curves[0].GetEndPoint(0).IsAlmostEqualTo(_curves[_curves.Count - 1].GetEndPoint(1), 1e-6);

        public double GetExactLength() => _curves.Sum(c => c.Length);

        public bool HasPlane() => Geometry.Polygon.PlaneOf(ToPolygon()) != null;

        public Plane GetPlane() => Geometry.Polygon.PlaneOf(ToPolygon()) ?? throw new Exceptions.InvalidOperationException("The loop is not planar.");

        public CurveLoop CreateTransformed(Transform transform) => Create(_curves.Select(c => c.CreateTransformed(transform)).ToList());

        public void Transform(Transform transform)
        {
            var moved = _curves.Select(c => c.CreateTransformed(transform)).ToList();
            _curves.Clear();
            _curves.AddRange(moved);
        }

        public void Flip()
        {
            var reversed = _curves.Select(c => c.CreateReversed()).Reverse().ToList();
            _curves.Clear();
            _curves.AddRange(reversed);
        }

        /// <summary>The loop as a polygon: the tessellated points of its curves, without the repeated ends.</summary>
        internal List<XYZ> ToPolygon()
        {
            var points = new List<XYZ>();
            foreach (var curve in _curves)
            {
                var tessellated = curve.Tessellate();
                points.AddRange(tessellated.Take(tessellated.Count - 1));
            }
            return points;
        }

        public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> _items = new List<Curve>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public void Append(Curve item) => _items.Add(item ?? throw new ArgumentNullException(nameof(item)));
        public Curve get_Item(int index) => _items[index];
        public void Clear() => _items.Clear();
        internal IEnumerable<Curve> Items => _items;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> _items = new List<CurveArray>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public void Append(CurveArray item) => _items.Add(item ?? throw new ArgumentNullException(nameof(item)));
        public CurveArray get_Item(int index) => _items[index];
        internal IEnumerable<CurveArray> Items => _items;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
