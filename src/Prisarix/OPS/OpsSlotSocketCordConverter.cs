/*
 * Rewrites the cord database id of each slot socket in a net, using the old-to-new id table from
 * the wire converter, and marks each changed socket as modified. It then saves all modified
 * objects of the net in one call.
 */
namespace Prisarix.OPS;

using Acad;
using Data;
using Db.Enums;
using Interfaces.OpsDeviceShells;
using ObjectLib.WireCommon.Db;
using ObjectLib.WireCommon.Module.WireConverterService;
using Utils;
using DbWiresControl = Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;

[Component]
public sealed class OpsSlotSocketCordConverter : IWireConverterFromOldFormat
{
    public void Convert(IAcadNet net)
    {
        foreach (var node in net.Nodes)
        {
            if (node is IOpsSlotSocket socket)
            {
                // A socket whose cord id has no entry in the table is left untouched and is not
                // marked modified.
                if (DbWiresControl.DbWireConverterToElWires.ControlsIdCashe.TryGetValue(socket.UsingCord.DbId, out int newId))
                {
                    socket.UsingCord.DbId = newId;

                    socket.Modify();
                }
            }
        }

        net.ModelObjects.SaveMeModifiedObjects();
    }
}
