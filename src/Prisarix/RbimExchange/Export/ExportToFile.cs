/*
 * Runs a model export: it loads the active document's project settings and asks the export service
 * for a target path. It then shows a modal progress window whose ContentRendered handler builds
 * the export model and writes it. The window, the model provider and the export service share one
 * cancellation token source and one progress view model, so cancelling in the window reaches both
 * steps. The handler closes the window on every path, which ends ShowDialog and lets Invoke return
 * the result the handler stored.
 */
using System;
using System.Linq;
using System.Threading;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RbimExchange.Export.Data;
using Model = Prisarix.RbimExchange.Export.Data.Model;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using System.Windows;
using System.Windows.Threading;

namespace Prisarix.RbimExchange.Export
{
	public sealed class ExportToFile : ICommand
	{
		private readonly IModelProvider _modelProvider;
		private readonly IExportToFileService _exportToFileService;

		public ExportToFile(IModelProvider modelProvider, IExportToFileService exportToFileService)
		{
			Guard.ThrowIf.Argument.IsNull(modelProvider, "modelProvider");
			Guard.ThrowIf.Argument.IsNull(exportToFileService, "exportToFileService");
			_modelProvider = modelProvider;
			_exportToFileService = exportToFileService;
		}

		public CommandResult Invoke(ICommandData commandData)
		{
			Guard.ThrowIf.Argument.IsNull(commandData, "commandData");
			IProjectSettingsService settingsService = commandData.RevitServices.GetService<IProjectSettingsService>();
			RBim.ProjectSettings.ProjectSettings settings = settingsService.Load(commandData.Document);
			// Missing settings stop the command with an exception before any prompt or window
			// appears.
			if (settings == null)
			{
				throw new Exception(Strings.ОшибкаЗагрузкиПараметровПроекта);
			}
			// Cancelled is the default, so declining the path prompt returns Cancelled without
			// showing the window.
			var commandResult = CommandResult.Cancelled;
			// The proposed name is the title with every ".rvt" removed, for example "Tower.rvt"
			// gives "Tower".
			if (_exportToFileService.TryGetPath(commandData.Document.Title.Replace(".rvt", string.Empty), out string filePath))
			{
				var cancellationTokenSource = new CancellationTokenSource();
				var progressWindowViewModel = new ProgressWindowViewModel() { Message = Strings.ПодготовкаМоделиКЭкспортированию };
				var progressWindow = new ProgressWindow(progressWindowViewModel, cancellationTokenSource);
				// The work runs on the UI thread once the window has first rendered, so the window
				// is visible before the long extraction starts.
				progressWindow.ContentRendered += (s, e) =>
				{
					try
					{
						Model model = _modelProvider.GetModel(commandData.Document, settings.ExtractModelSettings, () =>
						{
							Dispatcher dispatcher = progressWindow.Dispatcher;
							Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
							// Invoking an empty action on the window's own dispatcher at Input
							// priority first processes queued work at that priority or higher.
							// This keeps the window responsive, including its cancel input, while
							// extraction blocks the thread.
							dispatcher.Invoke(DispatcherPriority.Input, new Action(delegate { }));
						}, cancellationTokenSource.Token);
						// A cancelled or null model ends quietly as Cancelled, with no message.
						if (cancellationTokenSource.IsCancellationRequested || model == null)
						{
							commandResult = CommandResult.Cancelled;
							return;
						}
						if (model.IsEmpty())
						{
							commandData.Application.ShowTaskDialog(Strings.Ошибка, Strings.МодельНеБудетВыгруженаВПроектеНеОбнаруженыПодходящиеЭлементы);
							commandResult = CommandResult.Failed;
							return;
						}
						progressWindowViewModel.IsIndeterminate = false;
						// Levels with 3+1 and 2+0 graphic and spatial elements give a total of 6
						// and a maximum of 5.
						progressWindowViewModel.MaxValue = model.Building.Levels.Sum(l => l.GraphicElements.Count + l.SpatialElements.Count) - 1;
						_exportToFileService.ExportModel(model, filePath, progressWindowViewModel, cancellationTokenSource.Token);
						// This is only reached if ExportModel returns normally; if it throws,
						// commandResult keeps its earlier value.
						commandResult = CommandResult.Succeeded;
					}
					finally
					{
						// Closing here ends ShowDialog on every path, including when an exception
						// is thrown.
						progressWindow.Close();
					}
				};
				progressWindow.ShowDialog();
				// The closure has already written commandResult by the time ShowDialog returns.
				return commandResult;
			}
			return commandResult;
		}

		private void DispatcherTimerOnTick(ProgressWindow progressWindow)
		{
			Dispatcher dispatcher = progressWindow.Dispatcher;
			Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
			dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
		}
		public Guid Id => Guid.Parse("2224816C-32E6-4E8C-B253-652F82520790");
		public string Name => "ExportToFile";
		public string Text => Strings.ЭкспортВФайл;
		public string ToolTip => Strings.ЭкспортМоделиВФайл;
		public string Description => Strings.ЭкспортМоделиВФайл;
		public string HelpUrl => "http://help.example";
	}
}
