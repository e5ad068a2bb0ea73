/*
 * Fetches a serialized model from another process over a named pipe, using two modal, cancellable
 * waits. The first wait lasts until the server sends the handshake message. After replying with
 * its own message, the client waits again until a data message arrives. The pipe callback and both
 * wait loops share the captured connectionEstablished and data variables, which the loops poll
 * every 200 ms. The received text is deserialized synchronously, and non-Ok results go to
 * DeserializeResultMessageHandler.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;
using Prisarix.Controls.UI;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.Utils;
using NamedPipeWrapper;
using System.Threading;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport
{
	[Component]
	public sealed class ModelFromPipeProvider : IModelFromPipeProvider
	{
		private readonly IDialogStack _dialogStack;
		private readonly ISerializableModelFormatter _serializableModelFormatter;
		private readonly IMessageBox _messageBox;

		public ModelFromPipeProvider(IDialogStack dialogStack, ISerializableModelFormatter serializableModelFormatter, IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(serializableModelFormatter, nameof(serializableModelFormatter));
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

			_dialogStack = dialogStack;
			_serializableModelFormatter = serializableModelFormatter;
			_messageBox = messageBox;
		}

		public SerializableModel Provide()
		{
			var client = new NamedPipeClient<string>("RevitToProjectStudioPipe");

			bool connectionEstablished = false;
			string data = null;

			// Only the literal "FromRevit" counts as the handshake. Any other message is taken as
			// the complete model text and stops the client, so exactly one data message is
			// consumed.
			client.ServerMessage += (connection, message) =>
			{
				if (message.Equals("FromRevit"))
				{
					connectionEstablished = true;
				}
				else
				{
					data = message;
					client.Stop();
				}
			};

			// If this first wait is cancelled before the handshake arrives, connectionEstablished
			// stays false and the else branch stops the client.
			new ProgressBarWithCancel (token =>
			{
				client.Start();

				while (!connectionEstablished && !token.IsCancellationRequested)
				{
					Thread.Sleep(200);
				}
			}, CaeProjectLocalizationDictionary.Ожидание.GetLocalizedString()).ShowDialogOnOwner(_dialogStack);


			if (connectionEstablished)
			{
				new ProgressBarWithCancel(token =>
				{
					if (!token.IsCancellationRequested)
					{
						// Sending "FromPs" answers the handshake. The loop below then ends when
						// the callback sets data or the wait is cancelled.
						client.PushMessage("FromPs");
					}

					while (data == null && !token.IsCancellationRequested)
					{
						Thread.Sleep(200);
					}

					if (token.IsCancellationRequested)
					{
						client.Stop();
					}
				}, CaeProjectLocalizationDictionary.ИмпортированиеМодели.GetLocalizedString()).ShowDialogOnOwner(_dialogStack);
			}
			else
			{
				client.Stop();
			}

			if (data == null)
			{
				return null;
			}

			// Reading Result blocks until deserialization finishes. No cancellation token is
			// passed, so this step cannot be interrupted.
			var deserializeResultTask = _serializableModelFormatter.DeserializeAsync(data, CancellationToken.None);
			if (deserializeResultTask.Result.Status != Prisarix.RBimExchangerCommon.Serializer.DeserializeResultStatus.Ok)
			{
				DeserializeResultMessageHandler.ShowErrorMessage(_messageBox, deserializeResultTask.Result);
				return null;
			}

			return deserializeResultTask.Result.Model;
		}
	}
}
