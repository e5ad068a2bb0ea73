using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Graphic;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Cad.Localization;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Маркер места на плане с подписью и точкой соединения.
/// </summary>
[UgoType(7001, Version = Version,
    Text = SpatialCadLocalizationDictionary.МестоНаПлане,
    IsVisibleInUgoEditor = false)]
public sealed class PlanMarkNode : PlanNode
{
    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 3;

    private string _label = string.Empty;

    /// <summary>
    /// Создаёт маркер места на плане в сети.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся маркер.</param>
    public PlanMarkNode(IAcadNet net) : base(net)
    {
        // The base constructor repeats this check.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Возвращает текст подписи маркера.
    /// </summary>
    [UgoProperty]
    public string Label
    {
        get => _label;
        set
        {
            // Null is rejected; clear the label with an empty string.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _label = value;
        }
    }

    /// <inheritdoc cref="PlanNode.KeepsPaperSize" />
    protected override bool KeepsPaperSize => true;

    /// <inheritdoc cref="PlanNode.Connects" />
    protected override bool Connects => true;

    /// <summary>
    /// Маркер места не показывается ни в одном виде размещения.
    /// </summary>
    /// <param name="e">Вид размещения, в котором проверяется объект.</param>
    /// <returns>Всегда <see langword="false"/>.</returns>
    public override bool Shows(PlaceLook e) => false;
}
