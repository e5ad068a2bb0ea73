using Prisarix.Acad.CadCommand;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// The command that shows the selected plan object in the project editor.
/// </summary>
public interface IShowInEditorCommand : ICadCommand
{
}
