/*
 * Exposes a CAD command whose run hands off entirely to the injected building model service's
 * Generate. The constructor rejects a null service, so Invoke can call it without further checks.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Piping.Common.Module;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда для генерации трехмерной модели сооружения.
/// </summary>
[CadCommand]
public sealed class GenerateBuildingModel : ICadCommand
{
    private readonly IBuildingModelService _buildingModelService;

    public GenerateBuildingModel(IBuildingModelService buildingModelService)
    {
        Guard.ThrowIf.Argument.IsNull(buildingModelService);
        _buildingModelService = buildingModelService;
    }

    /// <summary>
    /// Several other commands in this set share this toolbar group.
    /// </summary>
    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_3D_MODEL_BUILDING";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke()
    {
        _buildingModelService.Generate();
    }
}
