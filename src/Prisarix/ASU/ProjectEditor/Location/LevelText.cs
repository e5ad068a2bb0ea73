using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Immutable;
using System.Globalization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строки для уровней в дереве проекта.
/// </summary>
public static class LevelText
{
    /// <summary>
    /// Возвращает строку уровня: <c>"{Имя} (-0,500)"</c>
    /// </summary>
    public static string Of(DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        return Of(level.Name, level.Elevation);
    }

    /// <summary>
    /// Возвращает строку уровня с планами: имя единственного плана,
    /// число планов или отметку об отсутствии плана.
    /// </summary>
    public static string WithPlans(DbSpatialLevel level, ImmutableArray<string> sheets)
    {
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        // No sheets shows the no-plan text, one shows that sheet's name, and two or more show a
        // count in the plural form CountForms picks for that number.
        string planText = sheets.Length switch
        {
            0 => AsuProjectEditorLocalizationDictionary.БезПлана.GetLocalizedString(),
            1 => sheets[0],
            _ => string.Format(CountForms.Of(sheets.Length, AsuProjectEditorLocalizationDictionary.ПланОдин_0, AsuProjectEditorLocalizationDictionary.ПланаДва_0, AsuProjectEditorLocalizationDictionary.ПлановПять_0).GetLocalizedString(), sheets.Length),
        };
        return string.Format(AsuProjectEditorLocalizationDictionary.УровеньИПланы_0_1.GetLocalizedString(), Of(level), planText);
    }

    /// <summary>
    /// Возвращает строку уровня с названием здания.
    /// Если здание не найдено — только строка уровня.
    /// </summary>
    public static string WithBuilding(AsuProjectModel model, DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        // A level with no building found falls back to the plain level text rather than failing.
        DbAsuSystemElement? building = LevelBuildings.BuildingOf(model, level);
        if (building is null)
        {
            return Of(level);
        }

        return string.Format(AsuProjectEditorLocalizationDictionary.ЗданиеИУровень_0_1.GetLocalizedString(), CabinetNames.ElementTitle(model, building), Of(level));
    }

    /// <summary>
    /// Возвращает "Имя (отметка)" — отметка в метрах (миллиметры делятся на 1000).
    /// Пример: "Первый (-0,500)", "Ноль (±0,000)", "Чердак (+3,500)".
    /// </summary>
    public static string Of(string name, double elevation)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        // Elevation is in millimetres and is rounded to three decimals, so -500 becomes -0.5 and
        // shows as "-0,500" with a comma culture.
        double meters = Math.Round(elevation / 1000d, 3);
        // A value that rounds to zero, including a small negative like -0.4 mm, shows as "±0,000"
        // rather than a signed zero.
        string metersText = meters == 0
            ? $"±{0.ToString("0.000", CultureInfo.CurrentCulture)}"
            : meters.ToString("+0.000;-0.000", CultureInfo.CurrentCulture);
        return $"{name} ({metersText})";
    }
}
