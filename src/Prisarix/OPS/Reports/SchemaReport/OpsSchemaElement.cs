/*
 * A schema node that carries a label and a tooltip, both marked as UGO properties. The tooltip
 * shown for the node is whatever Tooltip holds.
 */
using Prisarix.Acad;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Reports.SchemaReport;

/// <summary>
/// Элемент схемы.
/// </summary>
[UgoType(5034, Text = ObjectLibOpsLocalizationDictionary.SchemaElementType, IsVisibleInUgoEditor = false, Version = Version)]
public sealed class OpsSchemaElement : AcadNode, ISchemaObject
{
    /// <summary>
    /// Given to the UgoType attribute as this element's version.
    /// </summary>
    public const int Version = 4;

    /// <summary>
    /// Создает экземпляр
    /// </summary>
    /// <param name="net">Сеть</param>
    public OpsSchemaElement(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Надпись
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Label)]
    [UgoProperty]
    public string Label { get; set; }
    /// <summary>
    /// Returns Tooltip unchanged, so it is null until Tooltip is assigned.
    /// </summary>
    protected override string GetTooltipString() => Tooltip;
    /// <summary>
    /// Подсказка
    /// </summary>
    [UgoProperty]
    public string Tooltip { get; set; }
}
