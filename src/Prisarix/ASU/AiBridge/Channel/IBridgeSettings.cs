namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Параметры канала, настраиваемые программно.
/// </summary>
public interface IBridgeSettings
{
    /// <summary>
    /// Наибольший размер журнала.
    /// </summary>
    /// <value>Размер в байтах.</value>
    long JournalMaxLength { get; }
}
