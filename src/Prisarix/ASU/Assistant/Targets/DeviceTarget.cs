/*
 * Wraps one cabinet device so rename and delete act on it through the model's cabinet devices.
 * Both answer with the device's address, which CabinetDeviceAddresses computes from the device
 * each time it is read. A false answer from the model becomes a "refused" ToolFailure.
 */
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Targets;

/// <summary>
/// The target is a cabinet device: its address names it, its delete takes the modules hung on it.
/// </summary>
public sealed class DeviceTarget : ProjectTarget
{
    private readonly DbAsuCabinetDevice _device;

    public DeviceTarget(AsuProjectModel model, DbAsuCabinetDevice device) : base(model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        ThrowIf.Argument.IsNull(device, nameof(device));
        _device = device;
    }

    public override string Rename(RenameArgs args)
    {
        ThrowIf.Argument.IsNull(args, nameof(args));
        var name = NameOf(args);
        // A false answer means the model refused the name; the message offers both cases the tool
        // reports, an empty position or one taken in the cabinet.
        if (!Model.CabinetDevices.SetDevicePosition(_device, name))
            throw new ToolFailure("refused",
                "Position '" + name.Trim() + "' is empty or taken by another device of the cabinet");
        // Read after the change, so the address reflects the device as the model left it.
        return Address;
    }

    public override string Delete()
    {
        // Taken before the delete, since the address is computed from the device and the reply
        // still needs it afterwards.
        var address = Address;
        if (!Model.CabinetDevices.DeleteDevice(_device))
            throw new ToolFailure("refused",
                "The project's database did not let device " + address + " go");
        return "Device " + address + " with the modules hung on it; their signals wait again";
    }

    /// <summary>
    /// Computed on every read rather than stored, so it follows any rename.
    /// </summary>
    private string Address => CabinetDeviceAddresses.Of(_device);
}
