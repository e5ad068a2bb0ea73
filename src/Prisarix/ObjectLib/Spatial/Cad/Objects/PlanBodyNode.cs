using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Cad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Cad.Localization;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// 3D-вид тела места на плане. Узел хранит канон тела и готовые части вида.
/// </summary>
[UgoType(7004, Version = Version,
    Text = SpatialCadLocalizationDictionary.Вид3DМестаНаПлане,
    IsVisibleInUgoEditor = false)]
public sealed class PlanBodyNode : AcadNode
{
    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 3;

    /// <summary>
    /// Empty means no body; PlanNode.Carries treats a missing child and a null body the same way
    /// through this value.
    /// </summary>
    private string _canon = string.Empty;

    /// <summary>
    /// Parts are supplied from outside; the node never builds them itself.
    /// </summary>
    internal ImmutableArray<IViewPart> Parts { get; set; } = ImmutableArray<IViewPart>.Empty;

    /// <summary>
    /// Создаёт 3D-вид тела места в сети.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся объект.</param>
    public PlanBodyNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Возвращает канон тела, для которого построен вид.
    /// </summary>
    [UgoProperty]
    public string Canon
    {
        get => _canon;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _canon = value;
        }
    }

    /// <inheritdoc cref="IAcadNode.DoUpdateView" />
    protected override bool DoUpdateView => false;

    protected override bool TryGetCustomGraphic(out List<IViewPart> viewParts)
    {
        // Always reports custom graphics, even when Parts is empty, so an empty body draws
        // nothing.
        viewParts = Parts.ToList();
        return true;
    }
}
