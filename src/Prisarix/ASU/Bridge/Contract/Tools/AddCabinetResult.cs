namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Результат добавления шкафа с модулями ввода-вывода.
/// </summary>
public sealed record class AddCabinetResult(string Position);
