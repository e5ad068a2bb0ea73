/*
 * Base for report items that hold template settings for Word output and DWG output. The DWG
 * settings are first-page, second-page and block templates, the sheet format and the rows per
 * page. The file selectors in this folder read the template fields back through
 * `GetDocTemplateFullPath`, which each subclass implements. `PageFormatValuesProvider` fills the
 * sheet-format drop-down with standard ISO sizes. It also adds the item's current value when that
 * value is not in the list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.CAE.Report._Common;
using Prisarix.Kit.Editors;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE.Report;

/// <summary>
/// Элемент содержащий ссылки на шаблоны генерации документов в WORD и вывода данных в DWG
/// </summary>
[ItemSerializable]
public abstract class CaeWordCadPatternDocumentItem : PatternDocumentItem, ICadDwgPattern, IWordPattern
{
    /// <summary>
    /// Default sheet format, which must match one of the strings in `PageFormatValuesProvider` to
    /// appear as a standard choice.
    /// </summary>
    protected const string A4_210x297 = "ISO_A4_(210.00_x_297.00_MM)";

    protected const string A3_420x297 = "ISO_A3_(420.00_x_297.00_MM)";

    public abstract string GetDocTemplateFullPath (string fileName);

    /// <summary>
    /// Укажите шаблон для генерации ведомостей (*.docx, *.dotx, *.docm и др..).
    /// </summary>
    [ItemPropertySerializable,
     Property(Text = CaeProjectLocalizationDictionary.ШаблонВыводаВDOCX_,
              Category = CaeProjectLocalizationDictionary.ГенерацияВDOCX,
              EditorType = typeof(SelectObjectEditor<WordDocTemplateSelector>))]
    public string WordDocTemplate { get; set; }

    [PropertyOrder(200)]
    [ItemPropertySerializable,
     Property(Text = CaeProjectLocalizationDictionary.ШаблонПервойСтраницы_,
              Category = CaeProjectLocalizationDictionary.ГенерацияВDWG,
              EditorType = typeof(SelectObjectEditor<CadDocFirstPageSelector>))]
    public string CadDocFirstPage { get; set; }

    [PropertyOrder(201)]
    [ItemPropertySerializable,
     Property(Text = CaeProjectLocalizationDictionary.ШаблонВторойСтраницы_,
              Category = CaeProjectLocalizationDictionary.ГенерацияВDWG,
              EditorType = typeof(SelectObjectEditor<CadDocSecondPageSelector>))]
    public string CadDocSecondPage { get; set; }

    [PropertyOrder(202)]
    [ItemPropertySerializable,
     Property(Text = CaeProjectLocalizationDictionary.ШаблонБлоков_,
              Category = CaeProjectLocalizationDictionary.ГенерацияВDWG,
              EditorType = typeof(SelectObjectEditor<CadDocBlocksSelector>))]
    public string CadDocBlocks { get; set; }

    /// <summary>
    /// The converter is non-exclusive, so a value outside the standard list can also be stored.
    /// </summary>
    [PropertyOrder(203)]
    [ItemPropertySerializable,
     Property(Text = CaeProjectLocalizationDictionary.ФорматЛиста,
              Category = CaeProjectLocalizationDictionary.ГенерацияВDWG)]
    [TypeConverter(typeof(PageFormatValuesProvider))]
    public string PageFormat { get; set; } = A4_210x297;

    /// <summary>
    /// The defaults give 26 rows on the first sheet and 28 on each later one. For example, 80 rows
    /// would fill one first sheet plus two full later sheets and leave 26 rows for a fourth sheet.
    /// </summary>
    [PropertyOrder(204)]
    [ItemPropertySerializable,
    Property(Text = CaeProjectLocalizationDictionary.ЧислоСтрокНаПервойСтранице,
        Category = CaeProjectLocalizationDictionary.ГенерацияВDWG)]
    public int PerStartPage { get; set; } = 26;

    [PropertyOrder(205)]
    [ItemPropertySerializable,
    Property(Text = CaeProjectLocalizationDictionary.ЧислоСтрокНаСледующихСтраницах,
        Category = CaeProjectLocalizationDictionary.ГенерацияВDWG)]
    public int PerNextPage { get; set; } = 28;

    protected CaeWordCadPatternDocumentItem ()
    {
        // Starting with empty strings rather than null gives the selectors and serializer a
        // non-null value before the user picks anything.
        WordDocTemplate = CadDocFirstPage = CadDocSecondPage = CadDocBlocks = string.Empty;
        CustomRowsFilter = null;
    }

    /// <summary>
    /// Only subclasses can set this, and it stays null unless one of them does.
    /// </summary>
    public IRowsFilter? CustomRowsFilter { get; protected set; }
}

/// <summary>
/// Supplies the drop-down values for `PageFormat`. The list has portrait and landscape ISO A4–A1
/// sizes and one A0 size.
/// </summary>
internal class PageFormatValuesProvider : ValueListConverterNonExclusive<object, string>
{
    protected override List<string> GetValues ([CanBeNull] object obj)
    {
        List<string> list = new List<string> {
            "ISO_A4_(297.00_x_210.00_MM)",
            "ISO_A4_(210.00_x_297.00_MM)",
            "ISO_A3_(420.00_x_297.00_MM)",
            "ISO_A3_(297.00_x_420.00_MM)",
            "ISO_A2_(594.00_x_420.00_MM)",
            "ISO_A2_(420.00_x_594.00_MM)",
            "ISO_A1_(841.00_x_594.00_MM)",
            "ISO_A1_(594.00_x_841.00_MM)",
            "ISO_A0_(841.00_x_1189.00_MM)",
        };

        // Adding a custom current value keeps it visible in the list. The `Contains` check stops a
        // standard value from being listed twice.
        if (obj is CaeWordCadPatternDocumentItem item && !list.Contains(item.PageFormat))
            list.Add(item.PageFormat);

        return list;
    }
}
