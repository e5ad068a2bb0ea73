/*
 * A context menu command that opens the notifiers floating window. Invoke only delegates to the
 * injected INotifiersFloatingWindowService, which the constructor requires to be non-null.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Extensions;
using Prisarix.OPS.Impl.TreeFloatingPpServices;
using Prisarix.OPS.Interfaces.Services;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsNotifiers;

[CadCommand]
public sealed class OpsNotifiersCadCommand : IOpsNotifiersCadCommand
{
    private readonly INotifiersFloatingWindowService _notifiersFloatingWindowService;

    public OpsNotifiersCadCommand(INotifiersFloatingWindowService notifiersFloatingWindowService)
    {
        notifiersFloatingWindowService.NotNull();

        _notifiersFloatingWindowService = notifiersFloatingWindowService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "OPS_NOTIFIERS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

    public void Invoke() => _notifiersFloatingWindowService.ShowNotifiersFloatingWindow();
}
