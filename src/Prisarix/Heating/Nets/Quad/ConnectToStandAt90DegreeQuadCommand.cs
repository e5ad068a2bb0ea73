/*
 * A quad-menu entry that connects a heating device to a stand at 90 degrees. It is offered only
 * when the first selected object is a HeatingReDrawableDevice, and it is limited to single
 * objects. Invoke hands the whole selection to a new ConnectToStandAt90CommandAction built around
 * the injected connect service. Name is a fixed command identifier, and Label is read from the
 * localization dictionary each time it is accessed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Heating.Nets.CadContextMenu.ConnectToStandAt90;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToStandAt90DegreeQuadCommand : IQuadMenuCommand, INameable
{
    private readonly IHtDeviceConnectService _deviceConnectService;

    public ConnectToStandAt90DegreeQuadCommand(IHtDeviceConnectService deviceConnectService)
    {
        _deviceConnectService = deviceConnectService;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // Only the first object is checked. An empty selection yields null, which fails the type
        // test, so the command is hidden.
        var obj = objects.FirstOrDefault();
        return obj is HeatingReDrawableDevice;
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // A fresh action is built on every call, so no state carries over between runs.
        var action = new ConnectToStandAt90CommandAction(_deviceConnectService);
        action.Invoke(objects);
    }

    public string Name => "CW_CONNECT_HEATING_DEVICE_TO_STAND_AT_90";

    public string Label => HtNetsLocalizationDictionary.ПодключитьКСтояку_ПодУглом90.GetLocalizedString();

    public bool SupportMultipleObjects => false;
}
