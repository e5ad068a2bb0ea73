/*
 * Registers the modal command EL_BUILD_TRAIN_FROM_LAST, which passes straight to
 * BuildTrainFromLast. It uses the same build-train service as BuildTrain and has no model-space
 * check or dialog of its own.
 */
using Prisarix.Electrica;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class BuildTrainFromLast : ICadCommand
{
    private readonly IElBuildTrainService _elBuildTrainService;

    public BuildTrainFromLast(IElBuildTrainService elBuildTrainService)
    {
        _elBuildTrainService = elBuildTrainService;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "EL_BUILD_TRAIN_FROM_LAST";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _elBuildTrainService.BuildTrainFromLast();
    }
}
