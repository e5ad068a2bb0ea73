using Prisarix.CAE.AiBridge.Channel;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Writes bridge errors to the product's error log in the temp folder and exposes the journal.
    /// </summary>
    [Component]
    public sealed class CurrentUserBridgeLogs : IBridgeLogs
    {
        public CurrentUserBridgeLogs(IBridgeProduct product, IBridgeJournal journal)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(journal, nameof(journal));

            Journal = journal;
            // The log path is fixed once at construction in the temp folder, and every error goes
            // through this one writer.
            Error = new BridgeErrorLog(Path.Combine(Path.GetTempPath(), product.Product.BridgeErrorLogName)).Write;
        }

        public IBridgeJournal Journal { get; }

        public Action<Exception> Error { get; }
    }
}
