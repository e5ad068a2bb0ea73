/*
 * A quad-menu entry that connects a heating device straight to a stand. It is offered when the
 * first selected object is a HeatingReDrawableDevice and is restricted to single objects. Invoke
 * passes the selection to a new ConnectToStandDirectlyCommandAction that uses the injected connect
 * service. Name is a constant identifier, and Label is localized on each read.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Heating.Nets.CadContextMenu.ConnectToStandDirectly;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToStandDirectlyQuadCommand : IQuadMenuCommand, INameable
{
    private readonly IHtDeviceConnectService _deviceConnectService;

    public ConnectToStandDirectlyQuadCommand(IHtDeviceConnectService deviceConnectService)
    {
        _deviceConnectService = deviceConnectService;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // An empty selection gives null here, so Support returns false rather than throwing.
        var obj = objects.FirstOrDefault();
        return obj is HeatingReDrawableDevice;
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // The action is created per invocation and holds only the shared service, so nothing is
        // kept between calls.
        var action = new ConnectToStandDirectlyCommandAction(_deviceConnectService);
        action.Invoke(objects);
    }

    public string Name => "CW_CONNECT_HEATING_DEVICE_TO_STAND_DIRECTLY";

    public string Label => HtNetsLocalizationDictionary.ПодключитьКСтояку_ПоПрямой.GetLocalizedString();

    public bool SupportMultipleObjects => false;
}
