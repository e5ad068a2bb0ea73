/*
 * Toolbar command that collects the structural scheme chapters and draws them, or only shows an
 * information message when there are none.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.StructuralScheme;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.ASU.AddIn.CadCommand;

[global::Prisarix.Acad.CadCommand.CadCommand]
public sealed class DrawStructuralScheme : ICadCommand
{
    /// <summary>
    /// Public so that other code can refer to this command by its name.
    /// </summary>
    public const string CommandName = "ASU_STRUCTURAL_SCHEME";

    private readonly IProjectStructuralScheme _scheme;
    private readonly IStructuralSchemeDrawing _drawing;
    private readonly IMessageBox _messageBox;

    public DrawStructuralScheme(IProjectStructuralScheme scheme, IStructuralSchemeDrawing drawing, IMessageBox messageBox)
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

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Toolbar;

    public void Invoke()
    {
        var chapters = _scheme.Collect();

        // With no chapters nothing is created; the user just sees the message.
        if (chapters.IsEmpty)
        {
            string message = AsuAddinLocalizationDictionary.НетСигналовДляСтруктурнойСхемы.GetLocalizedString();
            string title = AsuAddinLocalizationDictionary.СтруктурнаяСхема.GetLocalizedString();
            _messageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information);
        }
        else
        {
            _drawing.Create(chapters);
        }
    }
}
