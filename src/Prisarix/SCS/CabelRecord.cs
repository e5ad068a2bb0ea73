/*
 * Holds one cable row of a settings table: a running number, the chosen cord, the display name of
 * the mark column and a cable count that starts at 1. Load forwards to the cord only when one is
 * set. ToString returns one fixed localized caption that does not depend on the number or the
 * cord. The attributes put the cord, mark and count under one settings category in the property
 * grid, and the cord is picked with an unfiltered object editor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.UgoEditor;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

public sealed class CabelRecord
{
    /// <summary>
    /// Загрузить объекта
    /// </summary>
    public void Load()
    {
        // With no cord chosen, loading does nothing instead of throwing.
        UsingCord?.Load();
    }

    /// <summary>
    /// номер (по-порядку) кабеля
    /// </summary>
    public int CableNumber
    {
        get;
        set;
    }

    /// <summary>
    /// используемый кабель
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularUsingCord, Category = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularSpecSettings)]
    [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
    public ICord UsingCord
    {
        get;
        set;
    }

    public override string ToString()
    {
        // Every row shows the same caption, so rows cannot be told apart by their text.
        return WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularTableNode.GetLocalizedString();
    }

    /// <summary>
    /// имя колонки отображения марки кабеля
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularMark, Category = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularSpecSettings)]
    public string UsingCordMark { get; set; } = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularCordMarkColumn.GetLocalizedString();

    /// <summary>
    /// имя колонки отображения кол-ва кабеля
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularCabelCount, Category = WireCommonLocalizationDictionaryExtension.WireCommonLocalizationNameSCularSpecSettings)]
    public int CabelCount { get; set; } = 1;
}
