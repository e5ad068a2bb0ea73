// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ScheduleFieldType { Instance, ElementType, Count, ViewBased, Formula, Percentage, Room, FromRoom, ToRoom, ProjectInfo, Material, MaterialQuantity, RevitLinkInstance, RevitLinkType, StructuralMaterial, Space, Analytical }

    public enum ScheduleFilterType { Equal, NotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual, Contains, NotContains, BeginsWith, NotBeginsWith, EndsWith, NotEndsWith, HasParameter, HasValue, HasNoValue }

    public enum ScheduleSortOrder { Ascending, Descending }

    /// <summary>The id of a field within one schedule definition.</summary>
    public class ScheduleFieldId : IEquatable<ScheduleFieldId>
    {
        public ScheduleFieldId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public bool Equals(ScheduleFieldId other) => other is not null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ScheduleFieldId);
        public override int GetHashCode() => IntegerValue;
    }

    /// <summary>A field a schedule may show: a parameter of its category's elements, or a computed kind.</summary>
    public class SchedulableField
    {
        public SchedulableField() : this(ScheduleFieldType.Instance, ElementId.InvalidElementId) { }
        public SchedulableField(ScheduleFieldType fieldType) : this(fieldType, ElementId.InvalidElementId) { }

        public SchedulableField(ScheduleFieldType fieldType, ElementId parameterId)
        {
            FieldType = fieldType;
            ParameterId = parameterId ?? ElementId.InvalidElementId;
        }

        internal string Name { get; set; }
        public ScheduleFieldType FieldType { get; set; }
        public ElementId ParameterId { get; set; }
        public string GetName(Document document) => Name ?? (FieldType == ScheduleFieldType.Count ? "Count" : ParameterId.ToString());
    }

    /// <summary>A field shown in a schedule.</summary>
    public class ScheduleField
    {
        private FormatOptions _formatOptions = new FormatOptions();

        internal ScheduleField(ScheduleFieldId fieldId, SchedulableField source)
        {
            FieldId = fieldId;
            FieldType = source.FieldType;
            ParameterId = source.ParameterId;
            Name = source.Name ?? source.GetName(null);
            ColumnHeading = Name;
        }

        private string Name { get; }
        public ScheduleFieldId FieldId { get; }
        public ScheduleFieldType FieldType { get; }
        public ElementId ParameterId { get; }
        public string ColumnHeading { get; set; }
        public double GridColumnWidth { get; set; } = 1.0 / 12;
        public double SheetColumnWidth { get; set; } = 1.0 / 12;
        public bool IsHidden { get; set; }
        public bool IsCalculatedField => FieldType == ScheduleFieldType.Formula || FieldType == ScheduleFieldType.Percentage;
        public string GetName() => Name;
        public FormatOptions GetFormatOptions() => new FormatOptions(_formatOptions);
        public void SetFormatOptions(FormatOptions formatOptions) => _formatOptions = new FormatOptions(formatOptions ?? throw new ArgumentNullException(nameof(formatOptions)));
    }

    /// <summary>A condition on a field's value, by a filter type and an optional value.</summary>
    public class ScheduleFilter
    {
        public ScheduleFilter() : this(new ScheduleFieldId(-1), ScheduleFilterType.HasValue) { }

        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType)
        {
            FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
            FilterType = filterType;
        }

        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, ElementId value) : this(fieldId, filterType) { Value = value; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, string value) : this(fieldId, filterType) { Value = value; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, int value) : this(fieldId, filterType) { Value = value; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, double value) : this(fieldId, filterType) { Value = value; }

        public ScheduleFieldId FieldId { get; set; }
        public ScheduleFilterType FilterType { get; set; }
        private object Value { get; set; }
        public bool IsElementIdValue => Value is ElementId;
        public bool IsStringValue => Value is string;
        public bool IsIntegerValue => Value is int;
        public bool IsDoubleValue => Value is double;
        public bool IsNullValue => Value == null;
        public ElementId GetElementIdValue() => Value as ElementId ?? throw new Exceptions.InvalidOperationException("The filter's value is not an element id.");
        public string GetStringValue() => Value as string ?? throw new Exceptions.InvalidOperationException("The filter's value is not a string.");
        public int GetIntegerValue() => Value is int i ? i : throw new Exceptions.InvalidOperationException("The filter's value is not an integer.");
        public double GetDoubleValue() => Value is double d ? d : throw new Exceptions.InvalidOperationException("The filter's value is not a number.");
        public void SetValue(ElementId value) => Value = value;
        public void SetValue(string value) => Value = value;
        public void SetValue(int value) => Value = value;
        public void SetValue(double value) => Value = value;
        public void SetNullValue() => Value = null;
    }

    public class ScheduleSortGroupField
    {
        public ScheduleSortGroupField() : this(new ScheduleFieldId(-1)) { }
        public ScheduleSortGroupField(ScheduleFieldId fieldId) : this(fieldId, ScheduleSortOrder.Ascending) { }

        public ScheduleSortGroupField(ScheduleFieldId fieldId, ScheduleSortOrder sortOrder)
        {
            FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
            SortOrder = sortOrder;
        }

        public ScheduleFieldId FieldId { get; set; }
        public ScheduleSortOrder SortOrder { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowBlankLine { get; set; }
    }

    /// <summary>What a schedule shows: its category, fields, filters, sorting and an embedded schedule.</summary>
    public class ScheduleDefinition
    {
        private readonly Document _document;
        private readonly List<ScheduleField> _fields = new List<ScheduleField>();
        private readonly List<ScheduleFilter> _filters = new List<ScheduleFilter>();
        private readonly List<ScheduleSortGroupField> _sortGroupFields = new List<ScheduleSortGroupField>();
        private int _nextFieldId;

        internal ScheduleDefinition(Document document, ElementId categoryId)
        {
            _document = document;
            CategoryId = categoryId;
        }

        public ElementId CategoryId { get; }
        public bool IsItemized { get; set; } = true;
        public bool ShowHeaders { get; set; } = true;
        public bool ShowGrandTotal { get; set; }
        public bool IsKeySchedule { get; internal set; }
        public ScheduleDefinition EmbeddedDefinition { get; private set; }
        public bool HasEmbeddedSchedule => EmbeddedDefinition != null;

        /// <summary>The fields of the category's elements: the built-in parameters and the shared parameters bound to the category.</summary>
        public IList<SchedulableField> GetSchedulableFields()
        {
            var fields = Enum.GetValues(typeof(BuiltInParameter)).Cast<BuiltInParameter>()
                .Where(p => p != BuiltInParameter.INVALID)
                .Select(p => new SchedulableField(ScheduleFieldType.Instance, new ElementId(p)) { Name = p.ToString() })
                .ToList();
            var category = Category.GetCategory(_document, CategoryId);
            if (category != null)
            {
                var iterator = _document.ParameterBindings.ForwardIterator();
                while (iterator.MoveNext())
                {
                    if (!(iterator.Key is ExternalDefinition definition) || !(iterator.Current is ElementBinding binding) || !binding.Categories.Contains(category))
                        continue;
                    var element = SharedParameterElement.Lookup(_document, definition.GUID);
                    if (element != null)
                        fields.Add(new SchedulableField(binding is TypeBinding ? ScheduleFieldType.ElementType : ScheduleFieldType.Instance, element.Id) { Name = definition.Name });
                }
            }
            fields.Add(new SchedulableField(ScheduleFieldType.Count) { Name = "Count" });
            return fields;
        }

        public ScheduleField AddField(SchedulableField schedulableField)
        {
            var field = new ScheduleField(new ScheduleFieldId(_nextFieldId++), schedulableField ?? throw new ArgumentNullException(nameof(schedulableField)));
            _fields.Add(field);
            return field;
        }

        public ScheduleField AddField(ScheduleFieldType fieldType) => AddField(new SchedulableField(fieldType) { Name = fieldType.ToString() });

        public ScheduleField AddField(ScheduleFieldType fieldType, ElementId parameterId) =>
            AddField(GetSchedulableFields().FirstOrDefault(f => f.FieldType == fieldType && f.ParameterId == parameterId) ?? new SchedulableField(fieldType, parameterId));

        public int GetFieldCount() => _fields.Count;
        public ScheduleField GetField(int index) => _fields[index];
        public ScheduleField GetField(ScheduleFieldId fieldId) => _fields.First(f => f.FieldId.Equals(fieldId));
        public ScheduleFieldId GetFieldId(int index) => _fields[index].FieldId;
        public IList<ScheduleFieldId> GetFieldOrder() => _fields.Select(f => f.FieldId).ToList();

        public void RemoveField(ScheduleFieldId fieldId) => _fields.RemoveAll(f => f.FieldId.Equals(fieldId));

        public void AddFilter(ScheduleFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            if (!_fields.Any(f => f.FieldId.Equals(filter.FieldId)))
                throw new ArgumentException("The filter's field is not in the schedule.", nameof(filter));
            _filters.Add(filter);
        }

        public int GetFilterCount() => _filters.Count;
        public ScheduleFilter GetFilter(int index) => _filters[index];
        public IList<ScheduleFilter> GetFilters() => _filters.ToList();

        public void AddSortGroupField(ScheduleSortGroupField sortGroupField)
        {
            if (sortGroupField == null)
                throw new ArgumentNullException(nameof(sortGroupField));
            if (!_fields.Any(f => f.FieldId.Equals(sortGroupField.FieldId)))
                throw new ArgumentException("The sort field is not in the schedule.", nameof(sortGroupField));
            _sortGroupFields.Add(sortGroupField);
        }

        public int GetSortGroupFieldCount() => _sortGroupFields.Count;
        public ScheduleSortGroupField GetSortGroupField(int index) => _sortGroupFields[index];

        public void AddEmbeddedSchedule(ElementId categoryId)
        {
            if (EmbeddedDefinition != null)
                throw new Exceptions.InvalidOperationException("The schedule already has an embedded schedule.");
            EmbeddedDefinition = new ScheduleDefinition(_document, categoryId ?? throw new ArgumentNullException(nameof(categoryId)));
        }

        public void RemoveEmbeddedSchedule() => EmbeddedDefinition = null;
    }

    /// <summary>A schedule view of one category's elements.</summary>
    public class ViewSchedule : View
    {
        private readonly List<Tuple<int, int, int, int, string>> _headerGroups = new List<Tuple<int, int, int, int, string>>();

        private ViewSchedule(Document document, ElementId categoryId) : base(ViewType.Schedule)
        {
            Definition = new ScheduleDefinition(document, categoryId);
        }

        public ScheduleDefinition Definition { get; }

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId)
        {
            var schedule = new ViewSchedule(document, categoryId ?? throw new ArgumentNullException(nameof(categoryId)));
            document.AddElement(schedule);
            schedule.Name = (Category.GetCategory(document, categoryId)?.Name ?? "Multi-Category") + " Schedule";
            return schedule;
        }

        public static ViewSchedule CreateKeySchedule(Document document, ElementId categoryId)
        {
            var schedule = CreateSchedule(document, categoryId);
            schedule.Definition.IsKeySchedule = true;
            schedule.Name = schedule.Name.Replace(" Schedule", " Key Schedule");
            return schedule;
        }

        /// <summary>Groups the header cells from (top, left) to (bottom, right) under a caption.</summary>
        public void GroupHeaders(int top, int left, int bottom, int right, string caption)
        {
            if (top < 0 || left < 0 || bottom < top || right < left)
                throw new ArgumentOutOfRangeException(nameof(top), "The cells do not make a range.");
            if (right >= Definition.GetFieldCount())
                throw new ArgumentOutOfRangeException(nameof(right), "The range goes past the last column.");
            _headerGroups.Add(Tuple.Create(top, left, bottom, right, caption));
        }

        public bool CanGroupHeaders(int top, int left, int bottom, int right) =>
            top >= 0 && left >= 0 && bottom >= top && right >= left && right < Definition.GetFieldCount();

        internal override bool Shows(Element element) => false;
    }
}
