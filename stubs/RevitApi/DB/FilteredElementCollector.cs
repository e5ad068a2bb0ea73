// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Collects the elements a document holds (all, those owned by a view, or a given set) and narrows them with
    /// each filter applied; the filters are kept and the elements are read when it is enumerated.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document _document;
        private readonly Func<IEnumerable<Element>> _source;
        private readonly List<Func<Element, bool>> _filters = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            _source = () => _document.Elements;
        }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            if (!(document.GetElement(viewId) is View view))
                throw new ArgumentException("The id is not the id of a view.", nameof(viewId));
            _source = () => _document.Elements.Where(e => e.OwnerViewId == view.Id || (e.OwnerViewId == ElementId.InvalidElementId && view.Shows(e)));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            var ids = elementIds?.ToList() ?? throw new ArgumentNullException(nameof(elementIds));
            _source = () => ids.Select(_document.GetElement).Where(e => e != null);
        }

        private FilteredElementCollector Add(Func<Element, bool> filter)
        {
            _filters.Add(filter);
            return this;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            return Add(e => type.IsInstanceOfType(e));
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category) => Add(e => e.Category?.Id.IntegerValue == (int)category);
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Add(e => e.Category != null && e.Category.Id == categoryId);
        public FilteredElementCollector WhereElementIsElementType() => Add(e => e is ElementType);
        public FilteredElementCollector WhereElementIsNotElementType() => Add(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Add(e => e.OwnerViewId == ElementId.InvalidElementId);

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            return Add(filter.PassesFilter);
        }

        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            var ids = new HashSet<ElementId>(idsToExclude ?? throw new ArgumentNullException(nameof(idsToExclude)));
            return Add(e => !ids.Contains(e.Id));
        }

        public FilteredElementCollector IntersectWith(FilteredElementCollector other)
        {
            var ids = new HashSet<ElementId>(other.ToElementIds());
            return Add(e => ids.Contains(e.Id));
        }

        /// <summary>
        /// Always throws in this stub, whereas Revit adds the other collector's elements to this
        /// one.
        /// </summary>
        public FilteredElementCollector UnionWith(FilteredElementCollector other) =>
            throw new NotSupportedException("The stand-in collector narrows only; a union of collectors is not written.");

        /// <summary>
        /// Enumerates every element of the source even when no filter was applied, whereas Revit
        /// throws on extracting or iterating a collector that has no filter.
        /// </summary>
        private IEnumerable<Element> Collect() => _source().Where(e => _filters.All(f => f(e))).ToList();

        public IList<Element> ToElements() => Collect().ToList();
        public ICollection<ElementId> ToElementIds() => Collect().Select(e => e.Id).ToList();
        public Element FirstElement() => Collect().FirstOrDefault();
        public ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => Collect().Count();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(Collect().ToList());

        public IEnumerator<Element> GetEnumerator() => Collect().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly List<Element> _items;
        private int _index = -1;
        internal FilteredElementIterator(List<Element> items) { _items = items; }
        public Element Current => _items[_index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++_index < _items.Count;
        public void Reset() => _index = -1;
        public void Dispose() { }
    }

    /// <summary>A test an element passes or not.</summary>
    public abstract class ElementFilter
    {
        protected ElementFilter(bool inverted) { Inverted = inverted; }
        public bool Inverted { get; }
        public bool PassesFilter(Element element) => Passes(element) != Inverted;
        public bool PassesFilter(Document document, ElementId id) => PassesFilter(document.GetElement(id));
        internal abstract bool Passes(Element element);
    }

    public abstract class ElementQuickFilter : ElementFilter
    {
        protected ElementQuickFilter(bool inverted) : base(inverted) { }
    }

    public abstract class ElementSlowFilter : ElementFilter
    {
        protected ElementSlowFilter(bool inverted) : base(inverted) { }
    }

    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId _categoryId;
        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : base(inverted) { _categoryId = new ElementId(category); }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { _categoryId = categoryId; }
        public ElementId CategoryId => _categoryId;
        internal override bool Passes(Element element) => element.Category != null && element.Category.Id == _categoryId;
    }

    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<int> _categories;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) : base(inverted) { _categories = new HashSet<int>(categories.Select(c => (int)c)); }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) : base(inverted) { _categories = new HashSet<int>(categoryIds.Select(c => c.IntegerValue)); }
        internal override bool Passes(Element element) => element.Category != null && _categories.Contains(element.Category.Id.IntegerValue);
    }

    public class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type _type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { _type = type ?? throw new ArgumentNullException(nameof(type)); }
        internal override bool Passes(Element element) => _type.IsInstanceOfType(element);
    }

    public class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly List<Type> _types;
        public ElementMulticlassFilter(IList<Type> types) : this(types, false) { }
        public ElementMulticlassFilter(IList<Type> types, bool inverted) : base(inverted) { _types = types?.ToList() ?? throw new ArgumentNullException(nameof(types)); }
        internal override bool Passes(Element element) => _types.Any(t => t.IsInstanceOfType(element));
    }

    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() : base(false) { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }
        internal override bool Passes(Element element) => element is ElementType;
    }

    public class FamilyInstanceFilter : ElementSlowFilter
    {
        private readonly ElementId _symbolId;
        public FamilyInstanceFilter(Document document, ElementId familySymbolId) : base(false) { _symbolId = familySymbolId; }
        internal override bool Passes(Element element) => element is FamilyInstance instance && instance.Symbol?.Id == _symbolId;
    }

    public class FamilySymbolFilter : ElementQuickFilter
    {
        private readonly ElementId _familyId;
        public FamilySymbolFilter(ElementId familyId) : base(false) { _familyId = familyId; }
        internal override bool Passes(Element element) => element is FamilySymbol symbol && symbol.Family?.Id == _familyId;
    }

    public abstract class ElementLogicalFilter : ElementFilter
    {
        protected ElementLogicalFilter(IList<ElementFilter> filters) : base(false)
        {
            Filters = filters?.ToList() ?? throw new ArgumentNullException(nameof(filters));
        }

        protected List<ElementFilter> Filters { get; }
        public IList<ElementFilter> GetFilters() => Filters.ToList();
    }

    public class LogicalOrFilter : ElementLogicalFilter
    {
        public LogicalOrFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }
        internal override bool Passes(Element element) => Filters.Any(f => f.PassesFilter(element));
    }

    public class LogicalAndFilter : ElementLogicalFilter
    {
        public LogicalAndFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }
        internal override bool Passes(Element element) => Filters.All(f => f.PassesFilter(element));
    }

    /// <summary>An axis-aligned box given by its two corners.</summary>
    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = BoundingBoxXYZ.Min3(minimumPoint, maximumPoint);
            MaximumPoint = BoundingBoxXYZ.Max3(minimumPoint, maximumPoint);
        }

        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
        public bool IsEmpty => MinimumPoint.X > MaximumPoint.X || MinimumPoint.Y > MaximumPoint.Y || MinimumPoint.Z > MaximumPoint.Z;

        public bool Intersects(Outline other, double tolerance) =>
            MinimumPoint.X <= other.MaximumPoint.X + tolerance && other.MinimumPoint.X <= MaximumPoint.X + tolerance
            && MinimumPoint.Y <= other.MaximumPoint.Y + tolerance && other.MinimumPoint.Y <= MaximumPoint.Y + tolerance
            && MinimumPoint.Z <= other.MaximumPoint.Z + tolerance && other.MinimumPoint.Z <= MaximumPoint.Z + tolerance;

        public bool Contains(XYZ point, double tolerance) =>
            point.X >= MinimumPoint.X - tolerance && point.X <= MaximumPoint.X + tolerance
            && point.Y >= MinimumPoint.Y - tolerance && point.Y <= MaximumPoint.Y + tolerance
            && point.Z >= MinimumPoint.Z - tolerance && point.Z <= MaximumPoint.Z + tolerance;

        internal static Outline Of(BoundingBoxXYZ box)
        {
            if (box == null)
                return null;
            var a = box.Transform.OfPoint(box.Min);
            var b = box.Transform.OfPoint(box.Max);
            return new Outline(a, b);
        }
    }

    public class BoundingBoxIntersectsFilter : ElementQuickFilter
    {
        private readonly Outline _outline;
        private readonly double _tolerance;
        public BoundingBoxIntersectsFilter(Outline outline) : this(outline, 0, false) { }
        public BoundingBoxIntersectsFilter(Outline outline, bool inverted) : this(outline, 0, inverted) { }
        public BoundingBoxIntersectsFilter(Outline outline, double tolerance) : this(outline, tolerance, false) { }
        public BoundingBoxIntersectsFilter(Outline outline, double tolerance, bool inverted) : base(inverted) { _outline = outline; _tolerance = tolerance; }
        internal override bool Passes(Element element)
        {
            var box = Outline.Of(element.get_BoundingBox(null));
            return box != null && box.Intersects(_outline, _tolerance);
        }
    }

    public class BoundingBoxIsInsideFilter : ElementQuickFilter
    {
        private readonly Outline _outline;
        public BoundingBoxIsInsideFilter(Outline outline) : base(false) { _outline = outline; }
        internal override bool Passes(Element element)
        {
            var box = Outline.Of(element.get_BoundingBox(null));
            return box != null && _outline.Contains(box.MinimumPoint, 0) && _outline.Contains(box.MaximumPoint, 0);
        }
    }

    /// <summary>
    /// Elements whose geometry meets the solid. The stand-in tests the solids' bounding boxes: an element without
    /// a solid of its own is tested by its bounding box.
    /// </summary>
    public class ElementIntersectsSolidFilter : ElementSlowFilter
    {
        private readonly Solid _solid;
        public ElementIntersectsSolidFilter(Solid solid) : this(solid, false) { }
        public ElementIntersectsSolidFilter(Solid solid, bool inverted) : base(inverted) { _solid = solid ?? throw new ArgumentNullException(nameof(solid)); }
        internal override bool Passes(Element element)
        {
            var solidBox = Outline.Of(_solid.GetBoundingBox());
            if (solidBox == null)
                return false;
            var box = Outline.Of(element.get_BoundingBox(null));
            return box != null && box.Intersects(solidBox, 0);
        }
    }

    /// <summary>Elements whose bounding boxes meet the given element's (see <see cref="ElementIntersectsSolidFilter"/>).</summary>
    public class ElementIntersectsElementFilter : ElementSlowFilter
    {
        private readonly Element _element;
        public ElementIntersectsElementFilter(Element element) : this(element, false) { }
        public ElementIntersectsElementFilter(Element element, bool inverted) : base(inverted) { _element = element ?? throw new ArgumentNullException(nameof(element)); }
        internal override bool Passes(Element element)
        {
            if (element.Id == _element.Id)
                return false;
            var a = Outline.Of(_element.get_BoundingBox(null));
            var b = Outline.Of(element.get_BoundingBox(null));
            return a != null && b != null && a.Intersects(b, 0);
        }
    }

    public class ElementParameterFilter : ElementSlowFilter
    {
        private readonly Func<Element, bool> _rule;
        internal ElementParameterFilter(Func<Element, bool> rule) : base(false) { _rule = rule; }
        internal override bool Passes(Element element) => _rule(element);
    }
}
