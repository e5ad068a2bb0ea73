/*
 * Context menu command that draws the automation scheme on the active sheet's paper again. It
 * collects the scheme for that paper first and asks the user only when there is a scheme. The
 * drawing is redone only after a Yes.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.ASU.AddIn.CadCommand;

[global::Prisarix.Acad.CadCommand.CadCommand]
public sealed class DrawSchemeAnew : IDrawSchemeAnewCommand
{
    private readonly IActiveSheet _sheet;
    private readonly IProjectAutomationScheme _scheme;
    private readonly IAutomationSchemeDrawing _drawing;
    private readonly IMessageBox _messageBox;

    public DrawSchemeAnew(IActiveSheet sheet, IProjectAutomationScheme scheme, IAutomationSchemeDrawing drawing, IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(sheet);
        Guard.ThrowIf.Argument.IsNull(scheme);
        Guard.ThrowIf.Argument.IsNull(drawing);
        Guard.ThrowIf.Argument.IsNull(messageBox);

        _sheet = sheet;
        _scheme = scheme;
        _drawing = drawing;
        _messageBox = messageBox;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "ASU_SCHEME_DRAW_ANEW";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Menu;

    public void Invoke()
    {
        var paper = _sheet.PaperId;
        var scheme = _scheme.CollectOnPaper(paper);

        // The && stops early, so the question is asked only when a scheme exists on this paper.
        if (scheme is not null && Agreed())
        {
            _drawing.DrawAnew(paper, scheme);
        }
    }

    private bool Agreed()
    {
        var ask = AsuAddinLocalizationDictionary.ПостроитьСхемуЗановоВопрос.GetLocalizedString();
        var caption = AsuAddinLocalizationDictionary.СхемаАвтоматизации.GetLocalizedString();
        const MessageBoxButton plainButtons = MessageBoxButton.YesNo;
        const MessageBoxImage informationSign = MessageBoxImage.Question;
        // No is the default answer of the dialog.
        const DialogResult noAnswer = DialogResult.No;
        var answer = _messageBox.Show(ask, caption, plainButtons, informationSign, noAnswer);

        // Any answer other than Yes leaves the drawing as it is.
        return answer is DialogResult.Yes;
    }
}
