using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// The move_cabinet_device tool: a device into another cabinet. A module
/// that hangs on a controller moves only with it. The answer gives the
/// device's new address and those of the modules on it, in their order.
/// </summary>
public static class MoveCabinetDeviceTool
{
    /// <summary>
    /// The answer lists the modules on the moved device, since they move with it.
    /// </summary>
    public static MoveCabinetDeviceResult Run(AssistantContext context, MoveCabinetDeviceArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var devices = model.CabinetDevices;
        var device = CabinetDeviceAddresses.Find(
            model,
            ToolArgs.Required(args.Device, "device"));
        var cabinetId = CabinetPositions.Find(
            model,
            ToolArgs.Required(args.Cabinet, "cabinet"));

        // A nonzero HostId marks a module on a controller; such a module is refused whatever the
        // target cabinet.
        if (device.HostId != 0)
        {
            // A module on a controller goes only with it.
            var cabinet = device.Cabinet;
            // The host is looked up in the module's own cabinet; when it is not found there the
            // message says "its controller" instead.
            var host = cabinet is null
                ? null
                : devices.DevicesOf(cabinet).FirstOrDefault(other => other.DbId == device.HostId);
            var hostAddress = host is null
                ? "its controller"
                : CabinetDeviceAddresses.Of(host);

            throw new ToolFailure(
                "invalid_argument",
                $"{CabinetDeviceAddresses.Of(device)} hangs on {hostAddress} and goes only with it: move {hostAddress}");
        }

        // A device already in the target cabinet is not moved again, so a repeated call succeeds
        // without touching the project.
        if (device.Cabinet?.DbId != cabinetId.DbId && !devices.MoveDevice(device, cabinetId))
        {
            throw new ToolFailure(
                "refused",
                $"The project did not take {CabinetDeviceAddresses.Of(device)} into " +
                $"cabinet {cabinetId.Position}");
        }

        return new MoveCabinetDeviceResult(
            CabinetDeviceAddresses.Of(cabinetId, device),
            devices.DevicesOf(cabinetId)
                .Where(module => module.HostId == device.DbId)
                .OrderBy(module => module.SortOrder)
                .Select(module => CabinetDeviceAddresses.Of(cabinetId, module))
                .ToImmutableArray());
    }
}
