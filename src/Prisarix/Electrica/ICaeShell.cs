namespace Prisarix.Electrica;

/// <summary>
/// Признак оболочки (щита, шкафа, прибора) модели: объекта, в котором собираются фидеры и
/// подчинённые устройства.
/// </summary>
public interface ICaeShell
{
}
