using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <see cref="AsuToolKeys.GetSignals"/>.
/// </summary>
/// <param name="Signals">Срез, отсортированный по тегу — каждая строка <see cref="SignalView"/>.</param>
/// <param name="More">При срабатывании потолка — явная подсказка агенту, чем сузить выборку.</param>
public sealed record GetSignalsResult(
    ImmutableArray<SignalView> Signals,
    string? More = null);
