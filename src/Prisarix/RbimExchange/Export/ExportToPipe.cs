/*
 * Runs an export command that loads the project settings, extracts the document's model and hands
 * it to an export service while a modal progress window is open. Invoke puts all of this work into
 * the window's ContentRendered handler and then blocks on ShowDialog. The handler writes its
 * outcome into a captured local. One cancellation token source links the window, the model
 * extraction and the export.
 */
using System;
using System.Threading;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RbimExchange.Export.Data;
using Model = Prisarix.RbimExchange.Export.Data.Model;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using Prisarix.RBim.RPlatform.General;
using System.Windows.Threading;

namespace Prisarix.RbimExchange.Export
{
	/// <summary>
	/// Exports the model to another program, with the same settings, progress window and
	/// cancellation flow as the file export but with no path prompt.
	/// </summary>
	public sealed class ExportToPipe : ICommand
	{
		private IModelProvider _modelProvider;
		private IExportToPipeService _exportToPipeService;
		public ExportToPipe(IModelProvider modelProvider, IExportToPipeService exportToPipeService)
		{
			Guard.ThrowIf.Argument.IsNull(modelProvider, "modelProvider");
			Guard.ThrowIf.Argument.IsNull(exportToPipeService, "exportToPipeService");
			_modelProvider = modelProvider;
			_exportToPipeService = exportToPipeService;
		}

		public CommandResult Invoke(ICommandData commandData)
		{
			Guard.ThrowIf.Argument.IsNull(commandData, "commandData");
			IProjectSettingsService settingsService = commandData.RevitServices.GetService<IProjectSettingsService>();
			RBim.ProjectSettings.ProjectSettings settings = settingsService.Load(commandData.Document);
			// Missing settings throw before any window is created, so no command result is
			// returned in that case.
			if (settings == null)
			{
				throw new Exception(Strings.ОшибкаЗагрузкиПараметровПроекта);
			}
			// Cancelled stays the result whenever the handler returns early or never assigns it.
			var commandResult = CommandResult.Cancelled;
			var cancellationTokenSource = new CancellationTokenSource();
			var progressWindowViewModel = new ProgressWindowViewModel() { Message = Strings.ПодготовкаМоделиКЭкспортированию };
			var progressWindow = new ProgressWindow(progressWindowViewModel, cancellationTokenSource);
			progressWindow.ContentRendered += (s, e) =>
			{
				try
				{
					// The callback runs on the window's thread. An empty invoke there lets queued
					// dispatcher work of higher priority run between extraction steps.
					Model model = _modelProvider.GetModel(commandData.Document, settings.ExtractModelSettings, () =>
					{
						Dispatcher dispatcher = progressWindow.Dispatcher;
						Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
						// This pump uses Background priority, while the file export uses Input.
						dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
					}, cancellationTokenSource.Token);
					// A cancel request wins even when a model came back.
					if (cancellationTokenSource.IsCancellationRequested || model == null)
					{
						commandResult = CommandResult.Cancelled;
						return;
					}
					// Unlike the file export, no progress maximum is set before the export starts.
					if (model.IsEmpty())
					{
						commandData.Application.ShowTaskDialog(Strings.Ошибка, Strings.МодельНеБудетВыгруженаВПроектеНеОбнаруженыПодходящиеЭлементы);
						commandResult = CommandResult.Failed;
						return;
					}
					// The progress window itself is passed through, so the service can pump or own
					// the window while it sends the model.
					_exportToPipeService.ExportModel(model, progressWindow, progressWindowViewModel, cancellationTokenSource.Token);
					// This line is reached only if ExportModel returns normally. An exception
					// skips it, while finally still closes the window.
					commandResult = CommandResult.Succeeded;
				}
				finally
				{
					progressWindow.Close();
				}
			};
			// ShowDialog returns once the handler closes the window, so the captured result is
			// final here.
			progressWindow.ShowDialog();
			return commandResult;
		}
		/// <summary>
		/// The fixed GUID and the name identify this command.
		/// </summary>
		public Guid Id => Guid.Parse("1AD230AF-5C59-41ef-9573-80868BAFA03C");
		public string Name => "ExportToPipe";
		public string Text => Strings.ExportToPS;
		public string ToolTip => Strings.ExportModelToPS;
		public string Description => Strings.ExportModelToPS;
		public string HelpUrl => "http://help.example";
	}
}
