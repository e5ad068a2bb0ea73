/*
 * Filter that shows a device's cabinet property only when the device's installation does not
 * report IsOnSite; the device is captured once at construction.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.ProjectEditor.Nodes
{
    public sealed class DeviceCabinetShown : IFilterPropertyProvider
    {
        private readonly IInstalledFieldDevice _device;

        public DeviceCabinetShown(IInstalledFieldDevice device)
        {
            Guard.ThrowIf.Argument.IsNull(device);

            _device = device;
        }

        public System.Boolean Visible => !_device.Installation.IsOnSite();
    }
}
