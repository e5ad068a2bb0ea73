/*
 * Sends the serialized network model to a client over a named pipe while a cancellable progress
 * dialog is shown. SendEBim builds the data and serializes it. It then starts a pipe server that
 * greets each connecting client with "FromPs" and replies with the data once that client answers
 * "FromRevit". The dialog's worker first waits for that handshake, then waits until every client
 * that got the data has disconnected; cancelling ends either wait. The server is stopped after the
 * dialog returns.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using NamedPipeWrapper;
using Prisarix.CAE.Project.EBim;
using Prisarix.EBimSerializer;
using Prisarix.Extensions;
using Prisarix.Guard;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.EBimTools
{
    /// <summary>
    /// Not registered as a single instance, so each resolved command gets its own client id list.
    /// </summary>
    [Component(Singletone = false)]
    public sealed class SendEBimToPipeCommand : ISendEBimToPipeCommand
    {
        #region Constructors

        public SendEBimToPipeCommand(
            [NotNull] IEBimSerializer eBimSerializer,
            [NotNull] IDialogStack dialogStack,
            [NotNull] INetDataCreator netDataCreator)
        {
            ThrowIf.Argument.IsNull(eBimSerializer, nameof(eBimSerializer));
            ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            ThrowIf.Argument.IsNull(netDataCreator, nameof(netDataCreator));

            _eBimSerializer = eBimSerializer;
            _dialogStack = dialogStack;
            _netDataCreator = netDataCreator;
        }

        #endregion

        #region Public methods

        public void SendEBim()
        {
            var bim = _netDataCreator.CreateNetData();
            // When there is no data to send, the command ends quietly before any pipe or dialog is
            // created; a null serialization result ends it the same way.
            if (bim == null)
            {
                return;
            }

            var data = _eBimSerializer.SerializeNet(bim);
            if (data == null)
            {
                return;
            }

            // The pipe name must match the one the connecting client opens. A new server is
            // created on each call and stopped at the end of that call.
            var server = new NamedPipeServer<string>("ProjectStudioToRevitPipe");
            var isConnectionEstablished = false;

            // Every connecting client is greeted, but data goes out only after the client answers,
            // so a client that never replies receives nothing.
            server.ClientConnected += connection => { connection.PushMessage("FromPs"); };
            server.ClientMessage += (connection, message) =>
            {
                if (message.Equals("FromRevit"))
                {
                    // Setting this flag lets the first wait loop finish. Without it the dialog
                    // would wait for a reply that has already arrived. The id is recorded first,
                    // so the second loop cannot see an empty list before this client is tracked.
                    _clientsId.Add(connection.Id);
                    isConnectionEstablished = true;
                    connection.PushMessage(data);
                }
            };
            // Dropping a client's id is what lets the second wait loop end once the clients that
            // received data have gone.
            server.ClientDisconnected += connection => { _clientsId.Remove(connection.Id); };

            var title = LocalizationManagerExtension.GetLocalizedString<PrisarixEBimToolsLocalizationDictionary>(PrisarixEBimToolsLocalizationDictionary.ОтправкаBimМодели);

            new ProgressBarWithCancel(
                    token =>
                    {
                        // The server starts inside the dialog's worker, not before the dialog is
                        // shown.
                        server.Start();
                        // Polls every 200 ms. If the user cancels before any client answers, no
                        // data is sent, and the second loop exits at once because the token is
                        // already cancelled.
                        while (!isConnectionEstablished && !token.IsCancellationRequested)
                        {
                            Thread.Sleep(200);
                        }

                        // Keeps the dialog open until the served client disconnects; if a client
                        // never closes the pipe, only cancelling ends this wait.
                        while (!_clientsId.IsEmpty() && !token.IsCancellationRequested)
                        {
                            Thread.Sleep(200);
                        }
                    },
                    title)
                .ShowDialogOnOwner(_dialogStack);

            // Runs after ShowDialogOnOwner returns, so the pipe is shut whether the transfer
            // finished or was cancelled.
            server.Stop();
        }

        #endregion

        #region Instance fields

        private readonly IEBimSerializer _eBimSerializer;
        private readonly IDialogStack _dialogStack;
        private readonly INetDataCreator _netDataCreator;
        private readonly List<int> _clientsId = new List<int>();

        #endregion
    }
}
