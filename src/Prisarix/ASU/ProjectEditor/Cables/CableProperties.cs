/*
 * Base for property objects that show one cable row in a property grid and forward each read and
 * write to a CableFields set by a derived type. Properties about the cable line are shown only
 * when the row has a line, and properties about the span only when it has a span, through the
 * nested LineShown and SpanShown filters. With no CableFields, getters return the same defaults
 * CableFields gives for a missing line or span, and setters do nothing.
 */
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Reflection;
using static Prisarix.ObjectLib.ASU.Db.Localization.AsuDbLocalizationDictionary;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Cables;

public abstract class CableProperties : ICableLinePicker
{
    /// <summary>
    /// Settable only here and in derived types; null means there is no cable row, so all properties
    /// fall back to defaults and both filters hide theirs.
    /// </summary>
    internal CableFields? Cable { get; private protected set; }

    /// <summary>
    /// Editing opens CatalogCableEditor, which calls PickCable through ICableLinePicker; the picked
    /// wire then arrives in this setter and is compared by reference in CableFields.
    /// </summary>
    [property: PropertyOrder(101)]
    [property: Property(
        Text = AsuProjectEditorLocalizationDictionary.КабельЛинии,
        Category = WireLocalizeDictionary,
        EditorType = typeof(CatalogCableEditor),
        TypeConverter = typeof(CableConverter))]
    [property: DynamicPropertyFilter(typeof(LineShown))]
    public IDbObject? LineCable
    {
        get => Cable?.Cable;
        set
        {
            if (Cable is { } cell)
            {
                cell.Cable = value;
            }
        }
    }

    [property: PropertyOrder(102)]
    [property: Property(Text = name, Category = WireLocalizeDictionary)]
    [property: DynamicPropertyFilter(typeof(LineShown))]
    public string LineMarking
    {
        get => Cable?.Marking ?? string.Empty;
        set
        {
            // Null is rejected before the row is checked, so it throws even when there is no
            // CableFields.
            Guard.ThrowIf.Argument.IsNull(value);

            if (Cable is { } cell)
            {
                cell.Marking = value;
            }
        }
    }

    [property: PropertyOrder(103)]
    [property: Property(Text = Specification, Category = WireLocalizeDictionary)]
    [property: DynamicPropertyFilter(typeof(LineShown))]
    public bool LineInSpecification
    {
        get => Cable?.InSpecification ?? true;
        set
        {
            if (Cable is { } cell)
            {
                cell.InSpecification = value;
            }
        }
    }

    /// <summary>
    /// Read-only; this and the following span properties up to LengthFixed share the SpanShown
    /// filter.
    /// </summary>
    [property: PropertyOrder(104)]
    [property: Property(Text = ОбозначениеНаСхеме, Category = WireLocalizeDictionary, ReadOnly = true)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public string CableNumber => Cable?.Number ?? string.Empty;

    [property: PropertyOrder(105)]
    [property: Property(
        Text = AsuProjectEditorLocalizationDictionary.ДлинаПоТрассамМ,
        Category = WireLocalizeDictionary,
        ReadOnly = true)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public string RoutedLength => Cable?.RoutedLength ?? string.Empty;

    [property: PropertyOrder(106)]
    [property: Property(
        Text = AsuProjectEditorLocalizationDictionary.Посчитано,
        Category = WireLocalizeDictionary,
        ReadOnly = true)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public string CountedAt => Cable?.CountedAt ?? string.Empty;

    [property: PropertyOrder(107)]
    [property: Property(
        Text = AsuProjectEditorLocalizationDictionary.ДлинаОценочнаяМ,
        Category = WireLocalizeDictionary,
        ReadOnly = true)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public string EstimatedLength => Cable?.EstimatedLength ?? string.Empty;

    /// <summary>
    /// ManualLength and LengthFixed are the two editable span properties; both are written into the
    /// span's Manual value by CableFields.
    /// </summary>
    [property: PropertyOrder(108)]
    [property: Property(Text = ДлинаТрассыФокстроттм, Category = WireLocalizeDictionary)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public double ManualLength
    {
        get => Cable?.ManualLength ?? 0;
        set
        {
            if (Cable is { } cell)
            {
                cell.ManualLength = value;
            }
        }
    }

    [property: PropertyOrder(109)]
    [property: Property(Text = ЗафиксированаРукой, Category = WireLocalizeDictionary)]
    [property: DynamicPropertyFilter(typeof(SpanShown))]
    public bool LengthFixed
    {
        get => Cable?.LengthFixed ?? false;
        set
        {
            if (Cable is { } cell)
            {
                cell.LengthFixed = value;
            }
        }
    }

    /// <summary>
    /// Returns null when there is no row, which CatalogCableEditor treats like a cancelled pick and
    /// keeps the old value.
    /// </summary>
    public ElWire? PickCable()
    {
        return Cable?.PickCable();
    }

    /// <summary>
    /// Visible is false both when there is no CableFields and when the row has no cable line.
    /// </summary>
    public sealed class LineShown : IFilterPropertyProvider
    {
        private readonly CableProperties _properties;

        public LineShown(CableProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(properties);
            _properties = properties;
        }

        public bool Visible => _properties.Cable is { ShowsLine: true };
    }

    /// <summary>
    /// Visible is false both when there is no CableFields and when the row has no span.
    /// </summary>
    public sealed class SpanShown : IFilterPropertyProvider
    {
        private readonly CableProperties _properties;

        public SpanShown(CableProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(properties);
            _properties = properties;
        }

        public bool Visible => _properties.Cable is { ShowsSpan: true };
    }
}
