using System.Collections.Immutable;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Linq;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>set_module_port</c> draws a module of a cabinet out of its port and puts it in another of the one controller it hangs
/// on.
/// </summary>
public static class SetModulePortTool
{
    /// <summary>Moves the module the arguments name to the port they name of the controller it hangs on.</summary>
    public static SetModulePortResult Run(AssistantContext context, SetModulePortArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var devices = model.CabinetDevices;
        var module = CabinetDeviceAddresses.Find(model, ToolArgs.Required(args.Device, "device"));
        var address = CabinetDeviceAddresses.Of(module);
        // A host id of 0, or a module outside any cabinet, means no controller; the host is
        // searched only among devices of the module's own cabinet.
        var host = module.HostId != 0 && module.Cabinet is { } cabinet
            ? devices.DevicesOf(cabinet).FirstOrDefault(other => other.DbId == module.HostId)
            : null;

        if (host is null)
        {
            throw new ToolFailure("invalid_argument", address + " hangs on no controller: only a module hung on a controller moves to another of its ports");
        }

        // Port numbers are resolved against the host's catalogue device; on failure the titles of
        // its ports are returned as choices.
        var port = NumberedPort.Find(host.CatalogDevice, args.Port)
            ?? throw new ToolFailure("invalid_argument", CabinetDeviceAddresses.Of(host) + " has no port " + args.Port, NumberedPort.TitlesOf(host.CatalogDevice));

        // On refusal the ports that would take this module are offered; the list is empty when no
        // layout or catalogue device is known.
        return devices.SetHostPort(module, port.Connection.TrainId)
            ? new SetModulePortResult(address, port.Title)
            : throw new ToolFailure("refused", "Port " + port.Title + " of " + CabinetDeviceAddresses.Of(host) + " does not take " + address + " or has no room for it", PortsTaking(model, host, module));
    }

    /// <summary>The titles of the ports of the controller that take the module - empty, when the module has no catalogue device or the controller no layout.</summary>
    private static ImmutableArray<string> PortsTaking(AsuProjectModel model, DbAsuCabinetDevice host, DbAsuCabinetDevice module) =>
        module.CatalogDevice is { } device && model.CabinetDevices.LayoutOf(host) is { } layout
            ? layout.PortsFor(device, module).Select(port => NumberedPort.WithId(host.CatalogDevice, port.TrainId) is { } numbered ? numbered.Title : null).OfType<string>().ToImmutableArray()
            : ImmutableArray<string>.Empty;
}
