namespace Prisarix.EBimTools;

/// <summary>
/// Интерфейс создания параметров сети EBim.
/// </summary>
public interface INetDataCreator
{
    /// <summary>
    /// Создать данные сети.
    /// </summary>
    NetData CreateNetData();
}
