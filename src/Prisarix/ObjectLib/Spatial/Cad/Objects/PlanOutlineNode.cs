using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Cad.Localization;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Контур места на плане: прямоугольник Width × Depth с подписью.
/// </summary>
[UgoType(7002, Version = Version,
    Text = SpatialCadLocalizationDictionary.КонтурНаПлане,
    IsVisibleInUgoEditor = false)]
public sealed class PlanOutlineNode : PlanNode
{
    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 3;

    private string _label = string.Empty;

    /// <summary>
    /// Создаёт контур места на плане в сети.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся контур.</param>
    public PlanOutlineNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Возвращает текст подписи контура.
    /// </summary>
    [UgoProperty]
    public string Label
    {
        get => _label;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _label = value;
        }
    }

    /// <summary>
    /// Возвращает ширину прямоугольника по оси X, мм.
    /// </summary>
    [UgoProperty]
    public double Width { get; set; }

    /// <summary>
    /// Возвращает глубину прямоугольника по оси Y, мм.
    /// </summary>
    [UgoProperty]
    public double Depth { get; set; }

    /// <inheritdoc cref="PlanNode.KeepsPaperSize" />
    protected override bool KeepsPaperSize => false;

    /// <inheritdoc cref="PlanNode.Connects" />
    protected override bool Connects => true;

    /// <summary>
    /// Контур места не показывается ни в одном виде размещения.
    /// </summary>
    /// <param name="e">Вид размещения, в котором проверяется объект.</param>
    /// <returns>Всегда <see langword="false"/>.</returns>
    public override bool Shows(PlaceLook e) => false;
}
