/*
 * Imports a model received over a local named pipe from another process. Invoke checks the
 * families folder, then starts a pipe client whose message handler writes two captured locals: a
 * flag set by the handshake message and the data string set by any other message. A modal progress
 * window drives the rest: after it renders, its handler polls those locals while pumping the
 * dispatcher. It answers the handshake, waits for data, deserializes it and runs the import
 * service with a determinate progress bar. Cancelling through the window ends either wait.
 */
using System;
using Prisarix.EBimSerializer.Serialize.Serializers;
using Prisarix.Extensions;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using System.Threading;
using System.Windows.Threading;
using NamedPipeWrapper;
using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;

namespace Prisarix.RbimExchange.Import
{
	public sealed class ImportFromPipe : ICommand
	{
		#region Поля и конструкторы

		private readonly ImportServiceFactory _importServiceFactory;
		private readonly ProjectSettingsProvider _projectSettingsProvider;
	    private readonly IBugSender _bugSender;

		public ImportFromPipe(ImportServiceFactory importServiceFactory, ProjectSettingsProvider projectSettingsProvider, IBugSender bugSender)
		{
			Guard.ThrowIf.Argument.IsNull(importServiceFactory, nameof(importServiceFactory));
			Guard.ThrowIf.Argument.IsNull(projectSettingsProvider, nameof(projectSettingsProvider));
		    Guard.ThrowIf.Argument.IsNull(bugSender, nameof(bugSender));

            _importServiceFactory = importServiceFactory;
			_projectSettingsProvider = projectSettingsProvider;
		    _bugSender = bugSender;
		}
		#endregion

		#region ICommand

		public Guid Id { get { return Guid.Parse("FD518521-E0A9-484d-99AB-F0BDF556701A"); } }

		public string Name { get { return "ImportFromPipe"; } }

		public string Text { get { return Strings.ImportFromPSPipe; } }

		public string ToolTip { get { return Strings.ImportModelFromPSPipe; } }

		public string Description { get { return Strings.ImportModelFromPSPipe; } }

		public string HelpUrl { get { return "http://product.example"; } }

		public CommandResult Invoke(ICommandData commandData)
		{
			Guard.ThrowIf.Argument.IsNull(commandData, "commandData");

			var projectSettings = _projectSettingsProvider.Get(commandData);
			var familiesFolder = projectSettings.PathToFamiliesFolder;

			if(familiesFolder.IsEmpty())
			{
				var message = Strings.НеЗаданаПапкаДляСоздаваемыхСемейств_ВыберитеПапкуВПараметрахПроекта;
				commandData.Application.ShowTaskDialog(Strings.Ошибка, message);
				return CommandResult.Cancelled;
			}

			// The server name "." means the pipe server is on the local machine.
			var pipeClient = new NamedPipeClient<string>("ProjectStudioToRevitPipe", ".");
			var connectionEstablished = false;
			string data = null;
			// Protocol: "FromPs" only signals that the sender is ready; the first other message is
			// taken as the serialized model, after which the client stops listening.
			pipeClient.ServerMessage += (connection, message) =>
			{
				if(message.Equals("FromPs"))
				{
					connectionEstablished = true;
					return;
				}
				data = message;
				pipeClient.Stop();
			};

			pipeClient.Start();

			var progressWindowViewModel = new ProgressWindowViewModel(0, 1, Strings.ОжиданиеСоенинения, true);
			var tokenSource = new CancellationTokenSource();
			var progressWindow = new ProgressWindow.ProgressWindow(progressWindowViewModel, tokenSource);
			var importService = _importServiceFactory.Create();

			progressWindow.ContentRendered += (s, e) =>
			{
				try
				{
					// This loop blocks the UI thread, so each pass sleeps briefly and then runs an
					// empty Background-priority dispatcher call, letting queued rendering and the
					// cancel button's work run before polling again.
					while (!connectionEstablished && !tokenSource.IsCancellationRequested)
					{
						var dispatcher = progressWindow.Dispatcher;
						Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
						Thread.Sleep(10);
						dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
					}
					// The reply is sent only after the handshake, and only if the user has not
					// cancelled.
					if(!tokenSource.IsCancellationRequested)
						pipeClient.PushMessage("FromRevit");

					// If cancellation happened during the first wait, data is still null, so one
					// pass runs here before the check below stops the client and returns.
					while(data == null)
					{
						var dispatcher = progressWindow.Dispatcher;
						Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
						Thread.Sleep(10);
						dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
						if(tokenSource.IsCancellationRequested)
						{
							pipeClient.Stop();
							return;
						}
					}

					var modelSerializer = new ModelSerializer(new ProfileSerializer(), new GraphicSerializer(),
						new ModelFormatter(), new ModelVersionUpdater());
					var model = modelSerializer.Deserialize(data, tokenSource.Token,
                        new DeserializeResultMessageHandler(commandData.Application, _bugSender));
					if(model == null)
						return;

					// The bar switches from indeterminate to counting connectors and elements: for
					// example, 3 connectors and 7 elements give a maximum of 10.
					progressWindowViewModel.IsIndeterminate = false;
					progressWindowViewModel.MaxValue = model.Connectors.Count + model.Elements.Count;
					var document = commandData.Document;
                    importService.Execute(model, document, progressWindowViewModel, tokenSource.Token, familiesFolder);
                }
				finally
				{
					progressWindow.Close();
				}
				// Reached only when the import runs to the end. On the early returns above, the
				// client has already been stopped, either here at cancel or by the handler when
				// data arrived.
				pipeClient.Stop();
			};

			progressWindow.ShowDialog();

            // Succeeded is returned even after a cancelled wait or a failed deserialization.
            return CommandResult.Succeeded;
        }

        #endregion
    }
}
