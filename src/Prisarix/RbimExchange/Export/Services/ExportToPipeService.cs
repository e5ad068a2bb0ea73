/*
 * Serializes a Model and serves the resulting string over a named pipe, while pumping the progress
 * window's dispatcher from this thread so the window stays responsive. When a client connects, the
 * server sends "FromRevit". A client that replies "FromPs" is tracked by id and is then pushed the
 * whole serialized string. Two polling loops follow: the first waits until any client completes
 * this exchange, and the second waits until every tracked client has disconnected. Cancellation at
 * any poll returns early, and the finally block closes the window and stops the server whichever
 * way the method exits.
 */
using Prisarix.Extensions;
using Prisarix.RbimExchange.Export.Data;
using Prisarix.RbimExchange.Export.Extensions;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using Prisarix.RbimSerializer.Interfaces;
using NamedPipeWrapper;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Action = System.Action;

namespace Prisarix.RbimExchange.Export.Services
{
    public sealed class ExportToPipeService : IExportToPipeService
    {
        private readonly IModelFormatter _modelFormatter;

        /// <summary>
        /// Ids of clients that completed the exchange: added on "FromPs", removed on disconnect,
        /// and the transfer loop ends once the set is empty. It is instance state, so it carries
        /// over between calls on the same service.
        /// </summary>
        private readonly HashSet<int> _clientsId = new HashSet<int>();

        public ExportToPipeService(IModelFormatter modelFormatter)
        {
            Guard.ThrowIf.Argument.IsNull(modelFormatter, "modelFormatter");

            _modelFormatter = modelFormatter;
        }

        public void ExportModel(Model model, ProgressWindow progressWindow, IProgressBar viewModel, CancellationToken token)
        {
            Guard.ThrowIf.Argument.IsNull(model, "model");
            Guard.ThrowIf.Argument.IsNull(progressWindow, "progressWindow");
            Guard.ThrowIf.Argument.IsNull(viewModel, "viewModel");

            var serializableModel = model.ToSerializableModel(viewModel, token);
            if (token.IsCancellationRequested || serializableModel is null)
            {
                return;
            }

            string data = _modelFormatter.Serialize(serializableModel);
            if (token.IsCancellationRequested)
            {
                return;
            }

            var pipeServer = new NamedPipeServer<string>("RevitToProjectStudioPipe");
            // Captured by the message handler and set once a client answers with "FromPs"; the
            // first loop polls it.
            bool isConnectionEstablished = false;
            pipeServer.ClientConnected += delegate (NamedPipeConnection<string, string> connection)
            {
                connection.PushMessage("FromRevit");
            };
            pipeServer.ClientMessage += delegate (NamedPipeConnection<string, string> connection, string message)
            {
                // Any other message is ignored, so a client that never sends "FromPs" is neither
                // tracked nor sent the data.
                if (message.Equals("FromPs"))
                {
                    // The id is recorded before the flag is set and the data is pushed, so the
                    // transfer loop cannot see an empty set and finish before this client is tracked.
                    _clientsId.Add(connection.Id);
                    Volatile.Write(ref isConnectionEstablished, true);
                    connection.PushMessage(data);
                }
            };
            pipeServer.ClientDisconnected += delegate(NamedPipeConnection<string, string> connection)
            {
                // A client that never completed the exchange was never added, so removing its id
                // leaves the set unchanged.
                _clientsId.Remove(connection.Id);
            };
            pipeServer.Start();

            viewModel.Message = Strings.ОжиданиеСоенинения;
            try
            {
                // Each pass sleeps 10 ms and then invokes an empty delegate at Background priority
                // on the window's dispatcher, so pending higher-priority work such as input and
                // rendering is processed first and the window keeps updating.
                while (!isConnectionEstablished)
                {
                    Dispatcher dispatcher = progressWindow.Dispatcher;
                    // If the dispatcher is null this throws, and the finally block still closes
                    // the window and stops the server.
                    Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
                    Thread.Sleep(10);
                    dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                viewModel.Message = Strings.ПередачаМодели;
                // Each tracked client was pushed its data when it replied, so an empty set means
                // every receiver has disconnected and the transfer is over.
                while (!_clientsId.IsEmpty())
                {
                    Dispatcher dispatcher = progressWindow.Dispatcher;
                    Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
                    Thread.Sleep(10);
                    dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
                pipeServer.Stop();
            }
            finally
            {
                // Runs after cancellation, normal completion and exceptions alike.
                progressWindow.Close();
                pipeServer.Stop();
            }

        }
    }
}
