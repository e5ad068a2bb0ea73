using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы <see cref="AsuToolKeys.GetSignals"/> — то, что агент обязан задать явно.
/// </summary>
/// <param name="Element">Полный путь root-элемента ветки; <c>null</c> — без среза по ветке.</param>
/// <param name="Nodes">Полные пути узлов; <c>null</c> — узлы любые.</param>
/// <param name="Cabinet">Полный путь шкафа распределения; <c>null</c> — шкафы любые.</param>
public sealed record GetSignalsArgs(
    string? Element = null,
    ImmutableArray<string>? Nodes = null,
    string? Cabinet = null);
