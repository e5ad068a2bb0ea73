/*
 * Refreshes every dynamic structure in a net. Matching nodes are collected before any update runs,
 * and the net's modified model objects are saved once at the end.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Acad.NetBuilder;

[Component]
public sealed class CadVosUpdaterService : ICadVosUpdaterService
{
    public void UpdateNet(IAcadNet net)
    {
        // The net.Nodes loop finishes before any UpdateStructure call runs, so updates never
        // happen while the node sequence is being enumerated.
        List<IDynamicStructure> dynList = new();
        foreach (var node in net.Nodes)
        {
            if (node is IDynamicStructure dynObj)
                dynList.Add(dynObj);
        }

        foreach (IDynamicStructure dynObj in dynList)
        {
            ThrowIf.Variable.IsNull(dynObj, "dynObj");
            dynObj.UpdateStructure();
        }

        net.ModelObjects.SaveMeModifiedObjects();
    }
}
