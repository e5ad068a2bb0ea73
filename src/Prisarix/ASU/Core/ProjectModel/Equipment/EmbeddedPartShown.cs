using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Core.ProjectModel.Equipment;

/// <summary>
/// Shows the embedded part of a field device only when the device is installed inline, in a pipe or a duct: only such a
/// device is embedded into something.
/// </summary>
public sealed class EmbeddedPartShown : IFilterPropertyProvider
{
    private readonly IInstalledFieldDevice _device;

    /// <summary>The filter over the device <paramref name="device"/>.</summary>
    public EmbeddedPartShown(IInstalledFieldDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        _device = device;
    }

    /// <inheritdoc />
    public bool Visible => _device.Installation == AsuDeviceInstallation.Inline;
}
