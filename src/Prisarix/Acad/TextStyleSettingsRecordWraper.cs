/*
 * Wraps a text style settings record for display in a property grid and a table. Every property
 * reads and writes straight through to Record, so the wrapper holds no state of its own; the
 * attributes set display order and columns.
 */
using Prisarix.Acad.Design;
using Prisarix.Reflection;

namespace Prisarix.Acad;

public sealed class TextStyleSettingsRecordWraper
{
    public TextStyleSettingsRecordWraper(TextStyleSettingsRecord record)
    {
        Record = record;
    }

    public TextStyleSettingsRecord Record { get; }

    /// <summary>
    /// Unlike the other three properties, Name carries no display attributes.
    /// </summary>
    public string Name
    {
        get => Record.Name;
        set => Record.Name = value;
    }

    /// <summary>
    /// Read-only in both the grid and the table, while the setter still writes through for code.
    /// </summary>
    [PropertyOrder(101)]
    [Property(Text = PlatformLocalizationDictionary.Назначение, ReadOnly = true)]
    [ColumnInfo(Name = "Назначение", Text = PlatformLocalizationDictionary.Назначение, ColumnNumber = 0, ReadOnly = true)]
    public string Description
    {
        get => Record.Description;
        set => Record.Description = value;
    }

    /// <summary>
    /// The table column is read-only, but the property editor offers the values from
    /// TextStyleValuesProvider.
    /// </summary>
    [PropertyOrder(102)]
    [Property(Text = PlatformLocalizationDictionary.Стиль_текста, TypeConverter = typeof(TextStyleValuesProvider))]
    [ColumnInfo(Name = "Стиль текста", Text = PlatformLocalizationDictionary.Стиль_текста, ColumnNumber = 1, ReadOnly = true)]
    public string StyleName
    {
        get => Record.StyleName;
        set => Record.StyleName = value;
    }

    /// <summary>
    /// Written to the record as given, with no range check here.
    /// </summary>
    [PropertyOrder(103)]
    [Property(Text = PlatformLocalizationDictionary.Высота_текста)]
    [ColumnInfo(Name = "Высота текста", Text = PlatformLocalizationDictionary.Высота_текста, ColumnNumber = 2)]
    public double Size
    {
        get => Record.Size;
        set => Record.Size = value;
    }
}
