/*
 * Draws the automation scheme for the whole project as a CAD command run in a transaction. It
 * collects all scheme documents from the project. If there are none, it shows an information
 * message and draws nothing; otherwise it passes the collection to the drawing service.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.CadCommand
{
	/// <summary> Обработчик команды отрисовки схемы автоматизации </summary>
	[CadCommand]
	public sealed class DrawAutomationScheme : ICadCommand
	{
		/// <summary> Имя команды </summary>
		public const string CommandName = "ASU_AUTOMATION_SCHEME";

		readonly IProjectAutomationScheme _scheme;
		readonly IAutomationSchemeDrawing _drawing;
		readonly IMessageBox _messageBox;

		public DrawAutomationScheme(IProjectAutomationScheme scheme, IAutomationSchemeDrawing drawing,
											 IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(scheme);
			Guard.ThrowIf.Argument.IsNull(drawing);
			Guard.ThrowIf.Argument.IsNull(messageBox);


			_scheme = scheme;
			_drawing = drawing;
			_messageBox = messageBox;
		}

		public string Group => "CWP_ASU_TOOLBAR_CMDS";
		public string Name => CommandName;
		public CadCommandTypeEnum Type => CadCommandTypeEnum.Transaction;


		public void Invoke()
		{
			var docs = _scheme.CollectAll();
			// With an empty collection the command ends after the message, so the drawing service
			// is never called without documents.
			if (docs.IsEmpty)
			{
				_messageBox.Show(
					AsuAddinLocalizationDictionary.НетСигналовДляСхемыАвтоматизации.GetLocalizedString(),
					AsuAddinLocalizationDictionary.СхемаАвтоматизации.GetLocalizedString(),
					MessageBoxButton.OK, MessageBoxImage.Information);

				return;
			}

			_drawing.Draw(docs);
		}
	}
}
