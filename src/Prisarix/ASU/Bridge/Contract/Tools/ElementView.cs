using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Конструктив АСУ.
/// Kind (область применения): <see cref="ElementKinds"/>. Номер — полный путь, разделитель «/» (напр., «АК.4.1/ШК-01»).
/// NodeCount — фактическое количество узлов согласно спецификации
/// (в выдачах без фрейм-состава — вместо Nodes).
/// </summary>
public sealed record ElementView(
    string Number,
    string Code,
    string Title,
    string Kind,
    ImmutableArray<NodeView> Nodes,
    ImmutableArray<CabinetView> Cabinets,
    ImmutableArray<ElementView> Children,
    int? NodeCount = null);
