using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Журналы моста текущего пользователя. Это переданный журнал и файл ошибок во временной папке.
/// </summary>
[Component(typeof(IBridgeLogs))]
public sealed class CurrentUserBridgeLogs : IBridgeLogs
{
    /// <summary>
    /// The error file is shared by the temp folder of the user, not by the bridge instance.
    /// </summary>
    private readonly BridgeErrorLog _errors = new(Path.Combine(Path.GetTempPath(), AsuBridge.Product.BridgeErrorLogName));

    /// <summary>Собирает журналы.</summary>
    public CurrentUserBridgeLogs(IBridgeJournal journal)
    {
        Guard.ThrowIf.Argument.IsNull(journal);

        Journal = journal;
        // Errors go straight to the file log, separate from the injected journal.
        Error = _errors.Write;
    }

    /// <inheritdoc/>
    public IBridgeJournal Journal { get; }

    /// <inheritdoc/>
    public Action<Exception> Error { get; }
}
