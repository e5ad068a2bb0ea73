using System;

namespace Prisarix.CAE.AiBridge.Channel;

/// Журнал и место записи ошибок.
public interface IBridgeLogs
{
    IBridgeJournal Journal { get; }
    Action<Exception> Error { get; }
}
