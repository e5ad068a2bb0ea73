using System;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Журнал запросов и место, куда записываются сбои моста.
/// </summary>
public interface IBridgeLogs
{
    /// <summary>
    /// Журнал запросов внешних программ.
    /// </summary>
    IBridgeJournal Journal { get; }

    /// <summary>
    /// Передаёт исключение туда, куда пишет остальной код программы.
    /// </summary>
    /// <value>
    /// Действие, записывающее исключение.
    /// </value>
    Action<Exception> Error { get; }
}
