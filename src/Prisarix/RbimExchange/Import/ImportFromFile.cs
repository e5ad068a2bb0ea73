/*
 * Imports a model from a user-chosen .rbim file into the open project. Invoke checks that the
 * project settings name a families folder, asks for a file, reads its whole text and stops with a
 * dialog if it is empty. A progress window with its own cancellation source is then shown modally.
 * Once the window has rendered, its handler deserializes the text and passes the model, document,
 * progress model, token and families folder to the import service, closing the window when done so
 * the modal call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Interop;
using Prisarix.EBimSerializer.Serialize.Serializers;
using Prisarix.Extensions;
using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;

namespace Prisarix.RbimExchange.Import
{
	public sealed class ImportFromFile : ICommand
	{
		#region Поля и конструкторы

		private readonly ImportServiceFactory _importServiceFactory;
		private readonly ProjectSettingsProvider _projectSettingsProvider;
	    private readonly IBugSender _bugSender;

		public ImportFromFile(ImportServiceFactory importServiceFactory, ProjectSettingsProvider projectSettingsProvider, IBugSender bugSender)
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

		/// <summary>
		/// A new Guid is parsed from the same literal on every get, so the command's identity never
		/// changes.
		/// </summary>
		public Guid Id { get { return Guid.Parse("6E84345C-8D90-43DA-AF70-AD1F6FE5BC6F"); } }

		public string Name { get { return "ImportFromFile"; } }

		public string Text { get { return Strings.ИмпортИзФайла; } }

		public string ToolTip { get { return Strings.ИмпортМоделиИзФайла; } }

		public string Description { get { return Strings.ИмпортМоделиИзФайла; } }

		public string HelpUrl { get { return "http://product.example"; } }

		/// <summary>
		/// Win32 call returning the handle of the current foreground window, used below as the
		/// owner of the progress window.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		public CommandResult Invoke(ICommandData commandData)
		{
			Guard.ThrowIf.Argument.IsNull(commandData, "commandData");

			var projectSettings = _projectSettingsProvider.Get(commandData);

            var familiesFolder = projectSettings.PathToFamiliesFolder;
			// Without a families folder the import cannot run, so the command ends as cancelled
			// before any file is chosen.
			if(familiesFolder.IsEmpty())
			{
				var message = Strings.НеЗаданаПапкаДляСоздаваемыхСемейств_ВыберитеПапкуВПараметрахПроекта;
				commandData.Application.ShowTaskDialog(Strings.Ошибка, message);
				return CommandResult.Cancelled;
			}

			var openFileDialog = new OpenFileDialog {Filter = "BIM files (*.rbim) | *.rbim"};
			var result = openFileDialog.ShowDialog();
			// ShowDialog returns a nullable bool; both false and null count as the user backing
			// out.
			if (!result.GetValueOrDefault())
				return CommandResult.Cancelled;

			var fileLoader = new FileLoader();
			var data = fileLoader.Load(openFileDialog.FileName);
			// The whole file is read before the progress window opens, so an empty file is
			// rejected without starting deserialization.
			if (data.IsEmpty())
			{
				commandData.Application.ShowTaskDialog(Strings.Ошибка, Strings.ВыбранныйФайлПуст);
				return CommandResult.Cancelled;
			}

			var tokenSource = new CancellationTokenSource();
			var progressWindowViewModel = new ProgressWindowViewModel(0,1, Strings.ЧтениеФайла, true);
			var progressWindow = new ProgressWindow.ProgressWindow(progressWindowViewModel, tokenSource);
			var importService = _importServiceFactory.Create();

			// The work runs on the UI thread inside the modal loop, after the window has drawn
			// once, so the user sees it before the long import starts.
			progressWindow.ContentRendered += (s, e) =>
			{
				try
				{
					var modelSerializer = new ModelSerializer(new ProfileSerializer(), new GraphicSerializer(),
						new ModelFormatter(), new ModelVersionUpdater());
					var model = modelSerializer.Deserialize(data, tokenSource.Token,
                        new DeserializeResultMessageHandler(commandData.Application, _bugSender));
                    // A null model ends the import early; the finally block still closes the
                    // window.
                    if (model == null)
						return;

                    importService.Execute(model, commandData.Document, progressWindowViewModel, tokenSource.Token, familiesFolder);
                }
				finally
				{
					// Closing here lets ShowDialog below return whether the import finished, was
					// cancelled or threw.
					progressWindow.Close();
				}
			};

			var helper = new WindowInteropHelper(progressWindow) {Owner = GetForegroundWindow()};
			progressWindow.ShowDialog();

            // Succeeded is returned even when deserialization gave no model or the user cancelled.
            return CommandResult.Succeeded;
		}

        #endregion
    }
}
