/*
 * Asks for an .rbim file name, then loads and deserializes that file behind a modal progress
 * window, and returns the model or null. The load starts in the window's ContentRendered handler,
 * so it begins once the dialog is shown. The handler stores the outcome in the captured
 * deserializeResult and closes the window. Closing the window lets ShowDialogOnOwner return, so
 * Provide can then inspect the result. Non-Ok results are passed to
 * DeserializeResultMessageHandler.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.ProgressWindow;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.Utils;
using System;
using System.Threading;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport
{
	[Component]
	public sealed class ModelFromFileProvider : IModelFromFileProvider
	{
		private readonly IModelFromFileLoader _modelFromFileLoader;
		private readonly IMessageBox _messageBox;
		private readonly IDialogStack _dialogStack;

		private const string Filter = "BIM files (*.rbim) | *.rbim";

		public ModelFromFileProvider(IModelFromFileLoader modelFromFileLoader, IMessageBox messageBox, IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
			Guard.ThrowIf.Argument.IsNull(modelFromFileLoader, nameof(modelFromFileLoader));

			_modelFromFileLoader = modelFromFileLoader;
			_messageBox = messageBox;
			_dialogStack = dialogStack;
		}

		public SerializableModel Provide()
		{
			var tokenSource = new CancellationTokenSource();
			var viewModel = new ProgressWindowViewModel
			{
				LabelText = CaeProjectLocalizationDictionary.ИмпортированиеМодели.GetLocalizedString()
			};

			// A null or empty file name ends the call with null before any progress window is
			// created.
			var fileName = FileNameHelper.GetFileName(Filter);
			if (String.IsNullOrEmpty(fileName))
			{
				return null;
			}

			var progressWindow = new ProgressWindow.ProgressWindow(viewModel, tokenSource);
			DeserializeVersionModelResult<SerializableModel> deserializeResult = null;
			progressWindow.ContentRendered += async (_, _) =>
			{
				try
				{
					deserializeResult = await _modelFromFileLoader.LoadAsync(fileName, tokenSource.Token);
				}
				catch (Exception e)
				{
					// Any exception from loading is wrapped as UnknownError with the exception
					// attached. This keeps it inside the async event handler, and the message
					// handler later logs it.
					deserializeResult = new DeserializeVersionModelResult<SerializableModel>(DeserializeResultStatus.UnknownError, 0, null, e);
				}
				var dispatcher = progressWindow.Dispatcher;
				Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
				// The window is closed through its dispatcher, and closing it ends the modal
				// ShowDialogOnOwner call below.
				dispatcher.Invoke(() => progressWindow.Close());
			};

			progressWindow.ShowDialogOnOwner(_dialogStack);
			// Null here comes from a cancelled load, which LoadAsync reports as null, or from the
			// dialog ending before any result was assigned.
			if (deserializeResult == null)
			{
				return null;
			}

			if (deserializeResult.Status != DeserializeResultStatus.Ok)
			{
				DeserializeResultMessageHandler.ShowErrorMessage(_messageBox, deserializeResult);
				return null;
			}

			return deserializeResult.Model;
		}
	}
}
