using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <see cref="AsuToolKeys.GetCables"/>.
/// </summary>
/// <param name="Lines">Срез, отсортированный по тегу.</param>
/// <param name="Counted">Переписанный запрос без среза.</param>
/// <param name="More">Подсказка агенту о сужении.</param>
public sealed record GetCablesResult(
    ImmutableArray<CableLineView> Lines,
    string Counted,
    string? More = null);
