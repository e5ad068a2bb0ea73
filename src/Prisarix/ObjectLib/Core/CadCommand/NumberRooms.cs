/*
 * Registers the modal command CW_NUMBER_ROOMS in the CAE toolbar group. It only opens the building
 * model wizard from the injected service, and all further work happens inside that wizard.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.FormExtension;
using Prisarix.Piping.Common.Module;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class NumberRooms : ICadCommand
{
    private readonly IBuildingModelService _buildingModelService;

    public NumberRooms(IBuildingModelService buildingModelService)
    {
        _buildingModelService = buildingModelService;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";
    public string Name => "CW_NUMBER_ROOMS";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _buildingModelService.ShowBuildingModelWizard();
    }
}
