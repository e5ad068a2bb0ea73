namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы <see cref="AsuToolKeys.GetLocation"/> — то, что агент обязан задать явно.
/// </summary>
/// <param name="Plan">Точное имя плана; реестр планов — справочник <see cref="AsuToolKeys.GetProject"/>.</param>
/// <param name="Level">Точное имя уровня.</param>
/// <param name="Building">Точное имя корпуса.</param>
public sealed record GetLocationArgs(string? Plan = null, string? Level = null, string? Building = null);
