/*
 * Moves cord references in a net to new ids. For each ScsPort or ScsGroupPort node, any UsingCord
 * DbId found in DbWireConverterToElWires.CordIdCashe is replaced by its mapped id, and the node is
 * marked modified. The changed objects are saved once, after all nodes have been visited.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
using Prisarix.ObjectLib.WireCommon.Module.WireConverterService;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.Ports;

[Component]
public sealed class ScsPortUsingWireConverter : IWireConverterFromOldFormat
{
    public void Convert(IAcadNet net)
    {
        foreach (var node in net.Nodes)
        {
            if (node is ScsPort scsPort)
            {
                ConvertPort(scsPort);
            }

            // These are two separate checks rather than an else branch, so a node matching both
            // types would go through both conversions.
            if (node is ScsGroupPort groupPort)
            {
                ConvertGroupPort(groupPort);
            }
        }

        net.ModelObjects.SaveMeModifiedObjects();
    }

    private void ConvertGroupPort(ScsGroupPort grPort)
    {
        foreach (var testCabRec in grPort.CabRecList)
        {
            if (DbWireConverterToElWires.CordIdCashe.TryGetValue(testCabRec.UsingCord.DbId, out var newBladeId))
            {
                testCabRec.UsingCord.DbId = newBladeId;
                // Ids missing from the cache are left unchanged. Modify runs once for every record
                // that is replaced, not once per port.
                grPort.Modify();
            }
        }
    }

    private static void ConvertPort(ScsPort socket)
    {
        if (DbWireConverterToElWires.CordIdCashe.TryGetValue(socket.UsingCord.DbId, out var newBladeId))
        {
            socket.UsingCord.DbId = newBladeId;
            socket.Modify();
        }
    }
}
