/*
 * Toolbar command that opens the project editor window through the window service.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.ProjectEditor.Composition;

namespace Prisarix.ASU.AddIn.CadCommand;

[global::Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowProjectEditor : ICadCommand
{
    private readonly IProjectEditorWindowService _windowService;

    public ShowProjectEditor(IProjectEditorWindowService windowService)
    {
        Guard.ThrowIf.Argument.IsNull(windowService);
        _windowService = windowService;
    }

    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => "ASU_PROJECT_EDITOR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Toolbar;

    public void Invoke()
    {
        // Just forwards to the service.
        _windowService.Show();
    }
}
