using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Кабельная линия вместе с составом пролетов.
/// </summary>
public sealed record CableLine(
    CableLineKey Key,
    CableLineHead Head,
    IDbObject Cable,
    ImmutableArray<CableSpan> Spans,
    MarkingMasks Masks)
{
    /// <summary>
    /// Учитывается ли в спецификации проекта.
    /// </summary>
    public bool InSpecification { get; init; } = true;

    /// <summary>
    /// Cable numbers start at one, so span index 0 is numbered 1.
    /// </summary>
    public string NumberOf(int index) => Masks.CableNumber(Head.Marking, index + 1);
}
