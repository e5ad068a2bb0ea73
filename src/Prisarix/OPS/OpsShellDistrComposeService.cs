/*
 * Reacts to structure-compose events. When the added object is an IOpsShell, it creates an
 * IShellable data object from the database on the shell's paper id, attaches it as a child,
 * reports it to the object factory and loads it. When the erased object is an IOpsDevice, it
 * detaches the device from its parent and marks the event handled.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.StructureCompose;
using Prisarix.ModuleBase;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils;

namespace Prisarix.OPS
{
    [Component]
    public sealed class OpsShellDistrComposeService : CwComponent
    {
        private readonly IWoObjectFactory _woObjectFactory;

        public OpsShellDistrComposeService(IWoObjectFactory woObjectFactory)
        {
            _woObjectFactory = woObjectFactory;
        }

        public override void Initialize()
        {
            StructureComposeManager.AddItem += AddDevice;
            StructureComposeManager.EraseItem += RemoveDevice;
        }

        private void AddDevice(object sender, EventArgs args)
        {
            IAcadObject device = (args as ObjectArg)?.ArgObject as IAcadObject;
            if (device is IOpsShell)
                AddDeviceToShell(device as IOpsShell);
        }

        private void AddDeviceToShell(IOpsShell shell)
        {
            // CreateDoFromDb can return null, in which case the shell is left unchanged.
            IAcadData newDevice = shell.Net.ObjectFactory.CreateDoFromDb(typeof (IShellable), shell.AcId.paperId);
            if (newDevice != null)
            {
                shell.AddChild((IAcadObject) newDevice);
                _woObjectFactory.CreatedObject((IAcadObject) newDevice);
                ((IAcadObject) newDevice).Load();
            }
        }

        private void RemoveDevice(object sender, ObjectArg objArg)
        {
            IAcadObject device = objArg?.ArgObject as IAcadObject;
            if (device is IOpsDevice)
            {
                device.ParentObject?.RemoveChild(device);
                // Handled is set even when the device had no parent to remove it from.
                objArg.Handled = true;
            }
        }
    }
}
