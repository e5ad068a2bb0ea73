using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Модель помещения, получаемая из исходных данных.
/// </summary>
public sealed record SourceRoom
(
    string SourceId,
    string Number,
    string Name,
    double Height,
    ImmutableArray<PlanPoint> Outline
);
