// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>The built-in categories, with the host's numbers (the callers also use these numbers as ids).</summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_GenericModel = -2000151,
        OST_MEPSpaces = -2003600,
        OST_AnalyticSpaces = -2008185,
        OST_Rooms = -2000160,
        OST_Levels = -2000240,
        OST_Views = -2000279,
        OST_Schedules = -2000573,
        OST_Materials = -2000700,
        OST_ProjectInformation = -2003101,
        OST_Phases = -2000260,
        OST_LightingFixtures = -2001120,
        OST_LightingFixtureSource = -2001121,
        OST_LightingDevices = -2008087,
        OST_ElectricalCircuit = -2008037,
        OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060,
        OST_MechanicalEquipment = -2001140,
        OST_SpecialityEquipment = -2001350,
        OST_DetailComponents = -2002000,
        OST_FireAlarmDevices = -2008085,
        OST_DuctTerminal = -2008013,
        OST_SecurityDevices = -2008079,
        OST_CommunicationDevices = -2008081,
        OST_DataDevices = -2008083,
        OST_Walls = -2000011,
        OST_Floors = -2000032,
        OST_Ceilings = -2000038,
        OST_Doors = -2000023,
        OST_Windows = -2000014,
        OST_Roofs = -2000035,
        OST_Columns = -2000100,
        OST_StructuralColumns = -2001330,
        OST_StructuralFraming = -2001320,
        OST_Furniture = -2000080,
        OST_CLines = -2000083,
        OST_Lines = -2000051,
        OST_IOSModelGroups = -2000095,
        OST_SketchLines = -2000045,
        OST_Mass = -2003400,
        OST_Topography = -2001340,
        OST_Wire = -2008039,
        OST_RoomSeparationLines = -2000066,
        OST_MEPSpaceSeparationLines = -2003606,
    }

    /// <summary>A category of elements: its id is the built-in category's number.</summary>
    public class Category
    {
        private static readonly Dictionary<BuiltInCategory, Category> BuiltIn = new Dictionary<BuiltInCategory, Category>();

        private Category(BuiltInCategory builtInCategory)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
            // The name is the enum member without its OST_ prefix (OST_GenericModel gives
            // GenericModel), unlike Revit, which gives the category's display name, such as
            // Generic Models.
            Name = builtInCategory.ToString().StartsWith("OST_", StringComparison.Ordinal)
                ? builtInCategory.ToString().Substring(4)
                : builtInCategory.ToString();
        }

        public ElementId Id { get; }
        public string Name { get; }
        public BuiltInCategory BuiltInCategory { get; }
        public Category Parent => null;
        public CategoryType CategoryType => CategoryType.Model;
        public bool AllowsBoundParameters => true;
        public bool IsValid => true;

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => Of(categoryId);

        /// <summary>
        /// Only ids of the built-in categories listed above are found; any other id, such as a
        /// subcategory's, gives null in this stub, where Revit returns that category.
        /// </summary>
        public static Category GetCategory(Document document, ElementId categoryId) =>
            Enum.IsDefined(typeof(BuiltInCategory), categoryId.IntegerValue) ? Of((BuiltInCategory)categoryId.IntegerValue) : null;

        internal static Category Of(BuiltInCategory builtInCategory)
        {
            lock (BuiltIn)
            {
                if (!BuiltIn.TryGetValue(builtInCategory, out var category))
                    BuiltIn[builtInCategory] = category = new Category(builtInCategory);
                return category;
            }
        }

        public override bool Equals(object obj) => obj is Category other && other.Id == Id;
        public override int GetHashCode() => Id.GetHashCode();
    }

    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public class CategorySet : IEnumerable
    {
        private readonly List<Category> _items = new List<Category>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Category item) { if (Contains(item)) return false; _items.Add(item); return true; }
        public bool Erase(Category item) => _items.Remove(item);
        public bool Contains(Category item) => _items.Any(c => c.Id == item.Id);
        public void Clear() => _items.Clear();
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Categories : IEnumerable
    {
        internal Categories() { }
        public Category get_Item(BuiltInCategory category) => Category.Of(category);
        /// <summary>
        /// Matches against the enum-derived names, so a Revit display name such as Generic Models
        /// finds nothing here and gives null.
        /// </summary>
        public Category get_Item(string name) => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
            .Where(c => c != BuiltInCategory.INVALID).Select(Category.Of).FirstOrDefault(c => c.Name == name);
        public int Size => Enum.GetValues(typeof(BuiltInCategory)).Length - 1;
        public IEnumerator GetEnumerator() => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
            .Where(c => c != BuiltInCategory.INVALID).Select(Category.Of).GetEnumerator();
    }

    public class Settings
    {
        internal Settings(Document document) { }
        public Categories Categories { get; } = new Categories();
    }
}
