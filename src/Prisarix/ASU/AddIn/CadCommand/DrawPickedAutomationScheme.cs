/*
 * Draws an automation scheme limited to the node ids stored earlier in the shared request service.
 * The command takes and clears that request, then collects scheme documents for those nodes. If
 * they yield none it shows an information message; otherwise it draws them.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary> Обработчик команды отрисовки схемы автоматизации </summary>
[CadCommand]
public sealed class DrawPickedAutomationScheme : ICadCommand
{
	/// <summary> Имя команды </summary>
	public const string CommandName = "ASU_PICKED_AUTOMATION_SCHEME";

	readonly IDocumentRequests _requests;
	readonly IProjectAutomationScheme _scheme;
	readonly IAutomationSchemeDrawing _drawing;
	readonly IMessageBox _messageBox;

	public DrawPickedAutomationScheme(IDocumentRequests requests, IProjectAutomationScheme scheme,
												 IAutomationSchemeDrawing drawing, IMessageBox messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(requests);
		Guard.ThrowIf.Argument.IsNull(scheme);
		Guard.ThrowIf.Argument.IsNull(drawing);
		Guard.ThrowIf.Argument.IsNull(messageBox);


		_requests = requests;
		_scheme = scheme;
		_drawing = drawing;
		_messageBox = messageBox;
	}

	public string Group => "CWP_ASU_TOOLBAR_CMDS";
	public string Name => CommandName;
	public CadCommandTypeEnum Type => CadCommandTypeEnum.Transaction;

	public void Invoke()
	{
		// Taking the request clears it, so running the command again without a new request returns
		// at once and shows no message.
		if (_requests.TakeAutomationScheme() is not { } nodeIds)
		{
			return;
		}

		// Unlike the whole-project command, only documents for the requested node ids are
		// collected here.
		var docs = _scheme.Collect(nodeIds);
		if (docs.IsEmpty)
		{
			_messageBox.Show(
				AsuAddinLocalizationDictionary.ВВыбранномНетСигналовДляСхемыАвтоматизации
											  .GetLocalizedString(),
				AsuAddinLocalizationDictionary.СхемаАвтоматизации.GetLocalizedString(),
				MessageBoxButton.OK, MessageBoxImage.Information);

			return;
		}

		_drawing.Draw(docs);
	}
}
