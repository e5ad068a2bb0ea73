namespace Prisarix.ASU.Bridge.Contract.Tools;

using System.Collections.Immutable;

/// <summary>Результат одной автоматической проверки в полном отчёте.</summary>
public sealed record CheckView(
    string Group,
    string Check,
    int    Count,
    ImmutableArray<string> Messages);
