/*
 * A schema trace that carries cable-composition text and a tooltip. CableData holds one cable per
 * line, and CableList splits it on '\n' each time it is read. An empty CableData gives a list with
 * a single empty string. The tooltip shown is whatever Tooltip holds.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports.SchemaReport;

/// <summary>
/// Схема - трасса.
/// </summary>
[NoteTable(Text = ObjectLibOpsLocalizationDictionary.SchemaLinkType)]
[UgoType(5035, Text = ObjectLibOpsLocalizationDictionary.SchemaLinkType, IsVisibleInUgoEditor = false, Version = Version)]
public sealed class OpsSchemaTrace : AcadTrace, ISchemaObject, ICustomTooltip
{
    /// <summary>
    /// Given to the UgoType attribute as this trace's version.
    /// </summary>
    public const int Version = 7;

    /// <summary>
    /// Состав кабеля
    /// </summary>
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CableReference)]
    public string CableData { get; set; } = string.Empty;

    /// <summary>
    /// Создает экземпляр
    /// </summary>
    /// <param name="net">Сеть</param>
    public OpsSchemaTrace(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Подсказка
    /// </summary>
    [UgoProperty]
    public string Tooltip { get; set; }

    /// <summary>
    /// Состав кабеля для ведомости
    /// </summary>
    [NoteField(Text = WireCommonLocalizationDictionary.CableReference)]
    public List<string> CableList => new List<string>(CableData.Split('\n'));

    /// <summary>
    /// Returns Tooltip unchanged, so the tooltip shown follows the last value assigned.
    /// </summary>
    protected override string GetTooltipString() => Tooltip;
}
