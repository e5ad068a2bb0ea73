namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Кабели спецификации. Element — имя конструктива; если совпадений несколько и ни один не
/// равен запросу — сообщение о неоднозначности со списком. WithoutCable — без привязанного кабеля.
/// </summary>
public sealed record GetCablesArgs(
    string? Element = null,
    bool WithoutCable = false);
