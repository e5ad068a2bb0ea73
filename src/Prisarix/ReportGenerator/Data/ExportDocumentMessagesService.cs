/*
 * Handles the user-facing side of an export: choosing a Word or Excel target path, checking that a
 * template file exists and offering to open the finished file. The two name getters build a
 * default name with the right extension and share GetFileName. GetFileName either returns
 * FolderName combined with FileName directly or shows a save dialog on the platform dialog stack.
 * All messages go through the injected IMessageBox.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.ReportGenerator.Data;

[Component]
public sealed class ExportDocumentMessagesService : IExportDocumentMessagesService
{
		private readonly IMessageBox _messageBox;
		public ExportDocumentMessagesService(IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

			_messageBox = messageBox;
		}

	/// <summary>
	/// Without a FileName the dialog suggests a fixed default name; with FileName "report" it
	/// suggests "report.docx". A null return means the dialog was cancelled.
	/// </summary>
	public string? GetWordFileName(AcadWordWriteData writeData)
	{
		var fileName = "Word file";

		if (!string.IsNullOrEmpty(writeData.FileName))
		{
			fileName = writeData.FileName + ".docx";
		}

		return GetFileName(writeData, "Word files (*.docx)|*.docx", fileName);
	}

	/// <summary>
	/// Works like GetWordFileName, but with the .xlsx extension and the Excel filter.
	/// </summary>
	public string? GetExcelFileName(AcadTableWriteData writeData)
	{
		var fileName = "Excel file";

		if (!string.IsNullOrEmpty(writeData.FileName))
		{
			fileName = writeData.FileName + ".xlsx";
		}

		return GetFileName(writeData, "Excel files (*.xlsx)|*.xlsx", fileName); ;
	}

	/// <summary>
	/// The dialog is skipped only when IsUserLocationSelect is false and both FolderName and
	/// FileName are set. The combined path is then returned as is, with no extension added:
	/// FileName "report" gives Path.Combine(FolderName, "report"), not "report.xlsx".
	/// </summary>
	private string? GetFileName(AcadTableWriteData writeData, string filter, string fileName)
	{
		var userFileLocation = GetUserFileLocation(writeData);

		// Если диалог показывать всегда или не переданы имя файла и/или папка
			if (writeData.IsUserLocationSelect || string.IsNullOrEmpty(userFileLocation))
		{
			var saveFileDialog = new SaveFileDialog {Filter = filter, FileName = fileName};


				// When both parts are known, the dialog opens in FolderName with the bare
				// FileName, replacing the extended default. The null throws cannot fire here,
				// because GetUserFileLocation returned a path only when both parts are non-empty.
				if (!string.IsNullOrEmpty(userFileLocation))
				{
					saveFileDialog.FileName = writeData.FileName ?? throw new NullReferenceException();
					saveFileDialog.InitialDirectory = writeData.FolderName ?? throw new NullReferenceException();
				}

			// The dialog is shown over the owner taken from the platform's IDialogStack; a false
			// result yields null.
			var stack = CwPlatform.ResolveNotNull<IDialogStack>();
			var result = saveFileDialog.ShowDialogOnOwner(stack);

			return result == false ? null : saveFileDialog.FileName;
		}

		return userFileLocation;
	}

		private string? GetUserFileLocation(AcadTableWriteData writeData)
		{
			if (!string.IsNullOrEmpty(writeData.FileName) && !string.IsNullOrEmpty(writeData.FolderName))
			{
				return Path.Combine(writeData.FolderName, writeData.FileName);
			}

			return null;
		}


	public void OpenCreatedFile(string path)
	{
		// Asks Yes/No, and only Yes starts the file through the shell, that is, with the
		// application associated with its type. A failure to start shows an information message
		// instead of throwing.
		var result = _messageBox.Show(PlatformLocalizationDictionary.ВыгрузкаВыполненаУспешно_ОткрытьДокумент, PlatformLocalizationDictionary.ExportDocument, MessageBoxButton.YesNo, MessageBoxImage.Question);

			if (result == DialogResult.Yes)
		{
			try
			{
				var startInfo = new ProcessStartInfo { UseShellExecute = true, FileName = path };
				Process.Start(startInfo);
			}
			catch (Exception)
			{
				 _messageBox.Show(PlatformLocalizationDictionary.ВыгрузкаВыполненаУспешно_ДокументНеМожетБытьОткрыт, PlatformLocalizationDictionary.ExportDocument, MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}
	}

	/// <summary>
	/// A null or empty path returns false without a message. A path to a missing file shows an
	/// error naming that path and returns false.
	/// </summary>
	public bool CheckTemplate(string? templatePath)
	{
		if (string.IsNullOrEmpty(templatePath))
			return false;


		if (!File.Exists(templatePath))
		{
			_messageBox.Show(string.Format(PlatformLocalizationDictionary.НеНайденШаблон_0_.GetLocalizedString(), templatePath), PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
			return false;
		}

		return true;
	}
}
