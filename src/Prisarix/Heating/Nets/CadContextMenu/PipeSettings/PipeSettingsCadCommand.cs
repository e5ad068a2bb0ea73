/*
 * Context-menu command that passes a single selected object to the tube service, which sets trace
 * settings from it. Invoke reads the selection from the open-document service when the command
 * runs and calls the service at most once.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using static Prisarix.Acad.CadCommand.CadCommandTypeEnum;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.PipeSettings;

/// <summary>  Команда для установки параметров трассы. </summary>
[CadCommand]
[UsedImplicitly]
public sealed class PipeSettingsCadCommand : IPipeSettingsCadCommand
{
    /// <summary>
    /// Tube service that receives the chosen object.
    /// </summary>
    private readonly IHtTubeService _htTubeService;
    private readonly ICadOpenService _openService;

    /// <summary> Инициализирует экземпляр класса. </summary>
    public PipeSettingsCadCommand(IHtTubeService htTubeService, ICadOpenService openService)
    {
        ThrowIf.Argument.IsNull(openService);
        ThrowIf.Argument.IsNull(htTubeService);
        _htTubeService = htTubeService;
        _openService = openService;
    }

    /// <inheritdoc/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc/>
    public string Name => "PIPE_SETTINGS";

    /// <inheritdoc/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

    /// <inheritdoc/>
    public void Invoke()
    {
        var acadObjects = _openService.GetSelectedAcadObjects();
        ThrowIf.Variable.IsNull(acadObjects, "objects");
        // Any selection other than exactly one object, including an empty one, ends the command
        // without calling the service. This keeps First from throwing on an empty list and ignores
        // multi-selections.
        if (acadObjects.Count is not 1)
            return;
        var acadObject = acadObjects.First();
        _htTubeService.SetTraceSettingsFrom(acadObject);
    }
}
