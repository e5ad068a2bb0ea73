namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Имена канала и метки, общие для узла и клиента.
/// </summary>
public interface IBridgeAddress
{
    /// <summary>
    /// Имя канала именованных каналов.
    /// </summary>
    string PipeName { get; }

    /// <summary>
    /// Имя метки узла для проверки, запущен ли он.
    /// </summary>
    string MarkerName { get; }
}
