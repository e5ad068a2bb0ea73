namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы <see cref="AsuToolKeys.GetExtraEquipment"/> — то, что агент обязан задать явно.
/// </summary>
/// <param name="Element">Полный путь root-элемента ветки; <c>null</c> — без среза.</param>
public sealed record GetExtraEquipmentArgs(string? Element = null);
