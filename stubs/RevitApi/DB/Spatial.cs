// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Geometry;

namespace Autodesk.Revit.DB
{
    public enum SpatialElementBoundaryLocation { Finish, Center, CoreBoundary, CoreCenter }

    public class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;
        public bool StoreFreeBoundaryFaces { get; set; }
    }

    /// <summary>One piece of a room's or space's boundary and the element it runs along.</summary>
    public class BoundarySegment
    {
        private readonly Curve _curve;

        internal BoundarySegment(Curve curve, ElementId elementId)
        {
            _curve = curve;
            ElementId = elementId;
        }

        public ElementId ElementId { get; }
        /// <summary>
        /// Always the invalid id in this stub. In Revit it is the element's id in the linked model
        /// when the boundary comes from a linked file.
        /// </summary>
        public ElementId LinkElementId => ElementId.InvalidElementId;
        public Curve GetCurve() => _curve;
    }

    /// <summary>
    /// A room or space: placed on a level at a point, bounded by the separation lines drawn around that point on its
    /// level (the stand-in's model has no bounding walls), and as high as its unbounded height.
    /// </summary>
    public abstract class SpatialElement : Element
    {
        private double _unboundedHeight = 10;

        protected SpatialElement(Level level, UV point)
        {
            Level = level;
            LevelId = level?.Id ?? ElementId.InvalidElementId;
            Location = new LocationPoint(this, new XYZ(point.U, point.V, level?.Elevation ?? 0), 0);
        }

        public Level Level { get; }

        public string Number
        {
            get => get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString() ?? string.Empty;
            set => get_Parameter(BuiltInParameter.ROOM_NUMBER).Set(value);
        }

        public override string Name
        {
            get => get_Parameter(BuiltInParameter.ROOM_NAME).AsString() ?? string.Empty;
            set => get_Parameter(BuiltInParameter.ROOM_NAME).Set(value);
        }

        public double UnboundedHeight
        {
            get => _unboundedHeight;
            set
            {
                var old = _unboundedHeight;
                RecordChange(() => _unboundedHeight = old);
                _unboundedHeight = value;
            }
        }

        public double Area
        {
            get
            {
                var loops = BoundaryLoops();
                return loops.Count == 0 ? 0 : Polygon.Area(loops[0].Points) - loops.Skip(1).Sum(l => Polygon.Area(l.Points));
            }
        }

        public double Perimeter => BoundaryLoops().Sum(l => l.Segments.Sum(s => s.GetCurve().Length));

        /// <summary>
        /// The options are ignored here: the segments always follow the separation lines. In Revit,
        /// the options' boundary location (finish, center, core boundary or core center) moves the
        /// returned segments.
        /// </summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) =>
            BoundaryLoops().Select(l => (IList<BoundarySegment>)l.Segments.ToList()).ToList();

        /// <summary>The solid between the level and the unbounded height over the boundary, or null when it is not enclosed.</summary>
        internal Solid GetSolid()
        {
            var loops = BoundaryLoops();
            if (loops.Count == 0)
                return null;
            var curveLoops = loops.Select(l => CurveLoop.Create(l.Segments.Select(s => s.GetCurve()).ToList())).ToList();
            return GeometryCreationUtilities.CreateExtrusionGeometry(curveLoops, XYZ.BasisZ, _unboundedHeight);
        }

        internal override List<GeometryObject> GetGeometryObjects()
        {
            var solid = GetSolid();
            return solid == null ? new List<GeometryObject>() : new List<GeometryObject> { solid };
        }

        internal bool ContainsPoint(XYZ point)
        {
            double bottom = Level?.Elevation ?? 0;
            if (point.Z < bottom - 1e-9 || point.Z > bottom + _unboundedHeight + 1e-9)
                return false;
            var loops = BoundaryLoops();
            if (loops.Count == 0)
                return false;
            var uv = new UV(point.X, point.Y);
            return Polygon.Contains(loops[0].Points.Select(p => new UV(p.X, p.Y)).ToList(), uv)
                   && !loops.Skip(1).Any(h => Polygon.Contains(h.Points.Select(p => new UV(p.X, p.Y)).ToList(), uv));
        }

        internal abstract BuiltInCategory SeparationCategory { get; }

        internal sealed class Loop
        {
            public List<BoundarySegment> Segments { get; } = new List<BoundarySegment>();
            public List<XYZ> Points => Segments.SelectMany(s => s.GetCurve().Tessellate().Take(s.GetCurve().Tessellate().Count - 1)).ToList();
        }

        /// <summary>The closed loops of separation lines on this element's level: the smallest one around its point, then those inside it.</summary>
        internal List<Loop> BoundaryLoops()
        {
            var point = ((LocationPoint)Location).Point;
            double z = Level?.Elevation ?? point.Z;
            var lines = Document.Elements.OfType<ModelCurve>()
                .Where(c => c.Category?.Id.IntegerValue == (int)SeparationCategory)
                .Where(c => Math.Abs(c.GeometryCurve.GetEndPoint(0).Z - z) < 1e-6 && Math.Abs(c.GeometryCurve.GetEndPoint(1).Z - z) < 1e-6)
                .ToList();
            var loops = ChainLoops(lines);
            var uv = new UV(point.X, point.Y);
            List<UV> Flat(Loop l) => l.Points.Select(p => new UV(p.X, p.Y)).ToList();
            var outer = loops.Where(l => Polygon.Contains(Flat(l), uv)).OrderBy(l => Polygon.Area(l.Points)).FirstOrDefault();
            if (outer == null)
                return new List<Loop>();
            var holes = loops.Where(l => l != outer && !Polygon.Contains(Flat(l), uv) && Polygon.Contains(Flat(outer), Flat(l)[0]));
            return new[] { outer }.Concat(holes).ToList();
        }

        private static List<Loop> ChainLoops(List<ModelCurve> lines)
        {
            var loops = new List<Loop>();
            var open = lines.Select(l => l.GeometryCurve.IsBound ? Tuple.Create(l.GeometryCurve, l.Id) : null).Where(t => t != null).ToList();
            while (open.Count > 0)
            {
                var loop = new Loop();
                loop.Segments.Add(new BoundarySegment(open[0].Item1, open[0].Item2));
                open.RemoveAt(0);
                bool extended = true;
                while (extended)
                {
                    var start = loop.Segments[0].GetCurve().GetEndPoint(0);
                    var end = loop.Segments[loop.Segments.Count - 1].GetCurve().GetEndPoint(1);
                    if (start.IsAlmostEqualTo(end, 1e-6) && loop.Segments.Count > 1)
                        break;
                    extended = false;
                    for (int i = 0; i < open.Count; i++)
                    {
                        var curve = open[i].Item1;
                        if (curve.GetEndPoint(1).IsAlmostEqualTo(end, 1e-6))
                            curve = curve.CreateReversed();
                        if (!curve.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6))
                            continue;
                        loop.Segments.Add(new BoundarySegment(curve, open[i].Item2));
                        open.RemoveAt(i);
                        extended = true;
                        break;
                    }
                }
                var first = loop.Segments[0].GetCurve().GetEndPoint(0);
                var last = loop.Segments[loop.Segments.Count - 1].GetCurve().GetEndPoint(1);
                if (loop.Segments.Count > 1 && first.IsAlmostEqualTo(last, 1e-6))
                    loops.Add(loop);
            }
            return loops;
        }
    }

    /// <summary>The geometry of a room or space and the elements that bound each of its faces.</summary>
    public class SpatialElementGeometryCalculator
    {
        private readonly Document _document;

        public SpatialElementGeometryCalculator(Document document) : this(document, new SpatialElementBoundaryOptions()) { }

        /// <summary>
        /// The options are dropped in this stub, so the boundary location has no effect on the
        /// calculated geometry. Revit uses them to place the boundary faces.
        /// </summary>
        public SpatialElementGeometryCalculator(Document document, SpatialElementBoundaryOptions options)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public SpatialElementGeometryResults CalculateSpatialElementGeometry(SpatialElement spatialElement)
        {
            var solid = spatialElement?.GetSolid() ?? throw new Exceptions.InvalidOperationException("The room or space is not enclosed.");
            return new SpatialElementGeometryResults(solid, spatialElement.BoundaryLoops());
        }

        public static bool CanCalculateGeometry(SpatialElement spatialElement) => spatialElement?.GetSolid() != null;
    }

    public enum SubfaceType { Top, Bottom, Side }

    public class LinkElementId
    {
        internal LinkElementId(ElementId hostElementId)
        {
            HostElementId = hostElementId;
        }

        public ElementId HostElementId { get; }
        public ElementId LinkInstanceId => ElementId.InvalidElementId;
        public ElementId LinkedElementId => ElementId.InvalidElementId;
    }

    public class SpatialElementBoundarySubface
    {
        internal SpatialElementBoundarySubface(Face face, SubfaceType type, ElementId boundingElement)
        {
            Face = face;
            SubfaceType = type;
            SpatialBoundaryElement = new LinkElementId(boundingElement);
        }

        private Face Face { get; }
        public SubfaceType SubfaceType { get; }
        public LinkElementId SpatialBoundaryElement { get; }
        public Face GetSubface() => Face;
        /// <summary>
        /// Always null in this stub. In Revit, this gives the face of the bounding element where
        /// that element has one, such as a wall.
        /// </summary>
        public Face GetBoundingElementFace() => null;
        public Face GetSpatialElementFace() => Face;
    }

    public class SpatialElementGeometryResults
    {
        private readonly Solid _solid;
        private readonly List<SpatialElement.Loop> _loops;

        internal SpatialElementGeometryResults(Solid solid, List<SpatialElement.Loop> loops)
        {
            _solid = solid;
            _loops = loops;
        }

        public Solid GetGeometry() => _solid;

        /// <summary>For a side face, the separation line it stands on; top and bottom faces have no bounding element in the stand-in.</summary>
        public IList<SpatialElementBoundarySubface> GetBoundaryFaceInfo(Face face)
        {
            if (!(face is PlanarFace planar))
                return new List<SpatialElementBoundarySubface>();
            if (Math.Abs(planar.FaceNormal.Z) > 1 - 1e-9)
                return new List<SpatialElementBoundarySubface> { new SpatialElementBoundarySubface(face, planar.FaceNormal.Z > 0 ? SubfaceType.Top : SubfaceType.Bottom, ElementId.InvalidElementId) };
            foreach (var segment in _loops.SelectMany(l => l.Segments))
            {
                var curve = segment.GetCurve();
                var middle = curve.Evaluate(0.5, true);
                if (Math.Abs(planar.Plane.SignedDistanceTo(middle)) < 1e-6)
                    return new List<SpatialElementBoundarySubface> { new SpatialElementBoundarySubface(face, SubfaceType.Side, segment.ElementId) };
            }
            return new List<SpatialElementBoundarySubface>();
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        internal Room(Level level, UV point) : base(level, point) { Category = Category.Of(BuiltInCategory.OST_Rooms); }
        internal override BuiltInCategory SeparationCategory => BuiltInCategory.OST_RoomSeparationLines;
        public bool IsPointInRoom(XYZ point) => ContainsPoint(point);
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>An MEP space; its lighting values are its built-in parameters.</summary>
    public class Space : SpatialElement
    {
        internal Space(Level level, UV point) : base(level, point) { Category = Category.Of(BuiltInCategory.OST_MEPSpaces); }
        internal override BuiltInCategory SeparationCategory => BuiltInCategory.OST_MEPSpaceSeparationLines;
        public ElementId PhaseId { get; internal set; }
        public bool IsPointInSpace(XYZ point) => ContainsPoint(point);

        public double LightingCalculationWorkplane
        {
            get => get_Parameter(BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE).AsDouble();
            set => get_Parameter(BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE).Set(value);
        }

        public double WallReflectance
        {
            get => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_WALLS).AsDouble();
            set => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_WALLS).Set(value);
        }

        public double CeilingReflectance
        {
            get => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_CEILING).AsDouble();
            set => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_CEILING).Set(value);
        }

        public double FloorReflectance
        {
            get => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_FLOOR).AsDouble();
            set => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_FLOOR).Set(value);
        }

        public double AverageEstimatedIllumination => get_Parameter(BuiltInParameter.RBS_ELEC_ROOM_AVERAGE_ILLUMINATION).AsDouble();
    }
}
