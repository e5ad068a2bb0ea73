using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Core.ProjectModel.Equipment;

/// <summary>
/// Shows the mounting kit of a field device only when the device stands in the field, on site or locally: a device in
/// a cabinet or inline is not fixed by a mounting kit of its own.
/// </summary>
public sealed class MountingShown : IFilterPropertyProvider
{
    private readonly IInstalledFieldDevice _device;

    /// <summary>The filter over the device <paramref name="device"/>.</summary>
    public MountingShown(IInstalledFieldDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        _device = device;
    }

    /// <inheritdoc />
    public bool Visible => _device.Installation.IsOnSite() || _device.Installation == AsuDeviceInstallation.Locally;
}
