using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <see cref="AsuToolKeys.GetLocation"/>.
/// </summary>
/// <param name="Buildings">Корпуса, в которых лежит срезанное оборудование.</param>
/// <param name="Levels">Уровни, в которых лежит срезанное оборудование.</param>
/// <param name="Unplaced">Имена оборудования без линковки в план — вне объёма.</param>
/// <param name="More">При срабатывании потолка — явная подсказка агенту, чем сузить выборку.</param>
public sealed record GetLocationResult(
    ImmutableArray<BuildingView> Buildings,
    ImmutableArray<LevelView> Levels,
    ImmutableArray<string> Unplaced,
    string? More = null);
