// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>The identifier of an element in a document; built-in categories and parameters use their negative numbers.</summary>
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(long id) { IntegerValue = checked((int)id); }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }
        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }

        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public int IntegerValue { get; }
        public long Value => IntegerValue;

        public bool Equals(ElementId other) => other is not null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public int CompareTo(ElementId other) => other is null ? 1 : IntegerValue.CompareTo(other.IntegerValue);
        public override string ToString() => IntegerValue.ToString(System.Globalization.CultureInfo.InvariantCulture);

        public static bool operator ==(ElementId left, ElementId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ElementId left, ElementId right) => !(left == right);
    }
}
