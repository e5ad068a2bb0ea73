/*
 * Registers the modal command EL_BUILD_TRAIN in the electrical toolbar group. It hands all of its
 * work to the build-train service and makes no precondition check of its own.
 */
using Prisarix.Electrica;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class BuildTrain : ICadCommand
{
    private readonly IElBuildTrainService _elBuildTrainService;

    public BuildTrain(IElBuildTrainService elBuildTrainService)
    {
        _elBuildTrainService = elBuildTrainService;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "EL_BUILD_TRAIN";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _elBuildTrainService.BuildTrain();
    }
}
