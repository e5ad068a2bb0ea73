/*
 * Menu command that updates the marking inside a write to the editor model and then queues a cable
 * recount.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Composition;

namespace Prisarix.ASU.AddIn.CadCommand;

[global::Prisarix.Acad.CadCommand.CadCommand]
public sealed class UpdateModel : ICadCommand
{
    private readonly IProjectEditorWindowService _editor;
    private readonly IProjectCables _cables;

    public UpdateModel(IProjectEditorWindowService editor, IProjectCables cables)
    {
        Guard.ThrowIf.Argument.IsNull(editor);
        Guard.ThrowIf.Argument.IsNull(cables);

        _editor = editor;
        _cables = cables;
    }

    public string Group => "CWP_ASU_TOOLBAR_CMDS";

    public string Name => "ASU_MARK_MGR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Menu;

    public void Invoke()
    {
        // The marking is updated first, so the recount queued next runs on the updated model.
        _editor.Write(model => { model.Marking.Update(); return true; });
        // Only queues the recount command, so it runs after this command ends.
        _cables.Recalculate();
    }
}
