/*
 * Modal CAD command EL_GROUP_BUILD whose only work is to start GroupBuildCommand on the group
 * builder wizard supplied through the constructor.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class GroupBuilder : ICadCommand
{
	private readonly IGroupBuilderWizard _groupBuilderWizard;

	public GroupBuilder(IGroupBuilderWizard groupBuilderWizard)
	{
		_groupBuilderWizard = groupBuilderWizard;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_GROUP_BUILD";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_groupBuilderWizard.GroupBuildCommand();
	}
}
