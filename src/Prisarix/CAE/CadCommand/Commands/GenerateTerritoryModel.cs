/*
 * A CAD command that starts 3D generation of the area hierarchy through the injected service. The
 * service is checked for null when the command is constructed.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда для генерации трехмерной модели площадки.
/// </summary>
[CadCommand]
public sealed class GenerateTerritoryModel : ICadCommand
{
    private readonly IHierarchy3DGenerationService _generationService;

    public GenerateTerritoryModel(IHierarchy3DGenerationService generationService)
    {
        Guard.ThrowIf.Argument.IsNull(generationService);
        _generationService = generationService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_GEN_MODEL";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke()
    {
        // The literal true is the only argument passed, so every run asks the service for the same
        // kind of generation.
        _generationService.Generate(true);
    }
}
