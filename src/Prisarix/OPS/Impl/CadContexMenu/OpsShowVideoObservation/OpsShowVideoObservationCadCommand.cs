/*
 * A context menu command that shows the video observation floating window by delegating Invoke to
 * the injected service. OpsShowVideoObservationCommandBuilder receives it through its interface as
 * the command behind its single menu entry.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Extensions;
using Prisarix.OPS.Impl.TreeFloatingPpServices;
using Prisarix.OPS.Interfaces.Services;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsShowVideoObservation;

[CadCommand]
public sealed class OpsShowVideoObservationCadCommand : IOpsShowVideoObservationCadCommand
{
    private readonly IVideoObservationFloatingWindowService _service;

    public OpsShowVideoObservationCadCommand(IVideoObservationFloatingWindowService service)
    {
        service.NotNull();

        _service = service;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "OPS_SHOW_VIDEO_OBSERVATION";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

    public void Invoke() => _service.ShowVideoObservationFloatingWindow();
}
