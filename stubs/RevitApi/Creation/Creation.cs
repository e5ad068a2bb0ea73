// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    /// <summary>The creation methods a project and a family document share: placing family instances.</summary>
    public abstract class ItemFactoryBase
    {
        protected ItemFactoryBase(DB.Document document) { Document = document; }

        internal DB.Document Document { get; }

        /// <summary>Places an instance on a face (or work plane) at the point, turned to the reference direction.</summary>
        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            var host = Document.GetElement(reference ?? throw new ArgumentNullException(nameof(reference)));
            var instance = Place(symbol, host, location, referenceDirection);
            instance.HostFace = reference.GeometryObject as Face;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Reference reference, Line position, FamilySymbol symbol)
        {
            var host = Document.GetElement(reference ?? throw new ArgumentNullException(nameof(reference)));
            return PlaceOnCurve(symbol, host, position);
        }

        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, View specView)
        {
            var instance = PlaceOnCurve(symbol, null, line);
            instance.OwnerViewId = specView?.Id ?? throw new ArgumentNullException(nameof(specView));
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, View specView)
        {
            var instance = Place(symbol, null, location, XYZ.BasisX);
            instance.OwnerViewId = specView?.Id ?? throw new ArgumentNullException(nameof(specView));
            return instance;
        }

        internal FamilyInstance Place(FamilySymbol symbol, Element host, XYZ location, XYZ referenceDirection)
        {
            if (symbol == null)
                throw new ArgumentNullException(nameof(symbol));
            if (!symbol.IsActive)
                throw new Exceptions.ArgumentException("The symbol is not active; activate it first.");
            var instance = new FamilyInstance(symbol, host, null);
            double rotation = referenceDirection == null || referenceDirection.IsZeroLength() ? 0 : Math.Atan2(referenceDirection.Y, referenceDirection.X);
            instance.Location = new LocationPoint(instance, location ?? throw new ArgumentNullException(nameof(location)), rotation);
            if (host is Level level)
                instance.LevelId = level.Id;
            return Document.AddElement(instance);
        }

        internal FamilyInstance PlaceOnCurve(FamilySymbol symbol, Element host, Curve curve)
        {
            if (symbol == null)
                throw new ArgumentNullException(nameof(symbol));
            if (!symbol.IsActive)
                throw new Exceptions.ArgumentException("The symbol is not active; activate it first.");
            var instance = new FamilyInstance(symbol, host, null);
            instance.Location = new LocationCurve(instance, curve ?? throw new ArgumentNullException(nameof(curve)));
            return Document.AddElement(instance);
        }
    }

    /// <summary>Creation methods of a project document.</summary>
    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document) { }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
        {
            var instance = Place(symbol, host, location, referenceDirection);
            instance.StructuralType = structuralType;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            var instance = Place(symbol, null, location, XYZ.BasisX);
            instance.StructuralType = structuralType;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            var instance = Place(symbol, level, location, XYZ.BasisX);
            instance.StructuralType = structuralType;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType)
        {
            var instance = Place(symbol, host, location, XYZ.BasisX);
            instance.StructuralType = structuralType;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            var instance = PlaceOnCurve(symbol, level, curve);
            instance.LevelId = level?.Id ?? ElementId.InvalidElementId;
            instance.StructuralType = structuralType;
            return instance;
        }

        /// <summary>A reference plane through the bubble end and the free end, containing the third point.</summary>
        public ReferencePlane NewReferencePlane2(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPnt, View pView)
        {
            // Revit applies the new plane to the view passed as pView, but this stub never reads
            // that argument.
            var plane = new ReferencePlane(bubbleEnd, freeEnd, thirdPnt) { Category = Category.Of(BuiltInCategory.OST_CLines) };
            return Document.AddElement(plane);
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView) =>
            NewReferencePlane2(bubbleEnd, freeEnd, bubbleEnd + cutVec, pView);

        /// <summary>Groups the elements; they must not already be in a group.</summary>
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            var elements = (elementIds ?? throw new ArgumentNullException(nameof(elementIds))).Select(id => Document.GetElement(id) ?? throw new ArgumentException($"No element {id}.", nameof(elementIds))).ToList();
            if (elements.Any(e => e.GroupId != ElementId.InvalidElementId))
                throw new Exceptions.ArgumentException("An element is already in a group.");
            var group = Document.AddElement(new Group(elementIds));
            group.Name = "Group " + Document.Elements.OfType<Group>().Count();
            foreach (var element in elements)
            {
                element.RecordChange(() => element.GroupId = ElementId.InvalidElementId);
                element.GroupId = group.Id;
            }
            return group;
        }

        public DB.Mechanical.Space NewSpace(Level level, UV point)
        {
            var space = Document.AddElement(new DB.Mechanical.Space(level ?? throw new ArgumentNullException(nameof(level)), point ?? throw new ArgumentNullException(nameof(point))));
            space.Number = Document.Elements.OfType<DB.Mechanical.Space>().Count().ToString();
            return space;
        }

        public DB.Mechanical.Space NewSpace(Level level, Phase phase, UV point)
        {
            var space = NewSpace(level, point);
            space.PhaseId = phase?.Id;
            return space;
        }

        public DB.Architecture.Room NewRoom(Level level, UV point)
        {
            var room = Document.AddElement(new DB.Architecture.Room(level ?? throw new ArgumentNullException(nameof(level)), point ?? throw new ArgumentNullException(nameof(point))));
            room.Number = Document.Elements.OfType<DB.Architecture.Room>().Count().ToString();
            return room;
        }

        public ModelCurveArray NewSpaceBoundaryLines(SketchPlane sketchPlane, CurveArray curves, View view) =>
            NewSeparationLines(sketchPlane, curves, BuiltInCategory.OST_MEPSpaceSeparationLines);

        public ModelCurveArray NewRoomBoundaryLines(SketchPlane sketchPlane, CurveArray curves, View view) =>
            NewSeparationLines(sketchPlane, curves, BuiltInCategory.OST_RoomSeparationLines);

        private ModelCurveArray NewSeparationLines(SketchPlane sketchPlane, CurveArray curves, BuiltInCategory category)
        {
            // NewSpaceBoundaryLines and NewRoomBoundaryLines drop their view argument before
            // calling this; in Revit that view is where the new separation lines are drawn and
            // visible.
            var result = new ModelCurveArray();
            foreach (var curve in curves.Items)
            {
                var line = new ModelCurve(curve, sketchPlane) { Category = Category.Of(category) };
                result.Append(Document.AddElement(line));
            }
            return result;
        }

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane) => Document.AddElement(new ModelCurve(curve, sketchPlane));
    }

    /// <summary>Creation methods of a family document: model curves and forms.</summary>
    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document) { }

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane) => Document.AddElement(new ModelCurve(curve, sketchPlane));

        /// <summary>An extrusion of the profile loops along the sketch plane's normal; its solid becomes part of the family's geometry.</summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            if (!Document.IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("Extrusions are made in family documents.");
            var loops = profile.Items.Select(a => CurveLoop.Create(a.Items.ToList())).ToList();
            var solid = GeometryCreationUtilities.CreateExtrusionGeometry(loops, sketchPlane.GetPlane().Normal, end);
            return Document.AddElement(new Extrusion(isSolid, solid, sketchPlane));
        }

        /// <summary>A sweep of the profile along the path. The stand-in keeps its inputs; it has no sweeping kernel, so a sweep has no geometry.</summary>
        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation)
        {
            if (!Document.IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("Sweeps are made in family documents.");
            if (path == null || path.IsEmpty)
                throw new ArgumentException("The path is empty.", nameof(path));
            if (profileLocationCurveIndex < 0 || profileLocationCurveIndex >= path.Size)
                throw new ArgumentOutOfRangeException(nameof(profileLocationCurveIndex));
            // profileLocationCurveIndex is only range-checked and profilePlaneLocation is not
            // kept. Revit uses the index to choose the path curve that carries the profile, and
            // the location to put the profile at that curve's start, middle or end.
            return Document.AddElement(new Sweep(isSolid, path, pathPlane, profile ?? throw new ArgumentNullException(nameof(profile))));
        }
    }

    /// <summary>Creation methods of the application: options, bindings and profiles.</summary>
    public class Application
    {
        internal Application() { }

        public Options NewGeometryOptions() => new Options();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public InstanceBinding NewInstanceBinding() => new InstanceBinding();
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
        public TypeBinding NewTypeBinding() => new TypeBinding();
        public CategorySet NewCategorySet() => new CategorySet();
        public CurveArray NewCurveArray() => new CurveArray();
        public CurveArrArray NewCurveArrArray() => new CurveArrArray();
        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray profile) => new CurveLoopsProfile(profile ?? throw new ArgumentNullException(nameof(profile)));
        public XYZ NewXYZ(double x, double y, double z) => new XYZ(x, y, z);
    }
}

namespace Autodesk.Revit.DB
{
    public enum ProfilePlaneLocation { Start, Middle, End }

    public abstract class SweepProfile
    {
    }

    public class CurveLoopsProfile : SweepProfile
    {
        internal CurveLoopsProfile(CurveArrArray profile) { Profile = profile; }
        public CurveArrArray Profile { get; set; }
    }

    public abstract class GenericForm : Element
    {
        protected GenericForm(bool isSolid) { IsSolid = isSolid; }
        public bool IsSolid { get; set; }
    }

    public class Extrusion : GenericForm
    {
        private readonly Solid _solid;

        internal Extrusion(bool isSolid, Solid solid, SketchPlane sketchPlane) : base(isSolid)
        {
            _solid = solid;
            Sketch = sketchPlane;
        }

        public SketchPlane Sketch { get; }
        internal override List<GeometryObject> GetGeometryObjects() => new List<GeometryObject> { _solid };
    }

    public class Sweep : GenericForm
    {
        internal Sweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile) : base(isSolid)
        {
            Path = path;
            PathSketch = pathPlane;
            ProfileSketch = profile;
        }

        public CurveArray Path { get; }
        public SketchPlane PathSketch { get; }
        public SweepProfile ProfileSketch { get; }
    }

    public class ModelCurveArray : System.Collections.IEnumerable
    {
        private readonly List<ModelCurve> _items = new List<ModelCurve>();
        public int Size => _items.Count;
        public void Append(ModelCurve item) => _items.Add(item);
        public ModelCurve get_Item(int index) => _items[index];
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
