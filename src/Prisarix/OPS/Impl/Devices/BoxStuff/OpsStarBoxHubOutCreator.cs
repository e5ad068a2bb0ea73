/*
 * Brings a hub's number of outs to a target count. Missing outs are created and extra ones are
 * deleted from the end. The remaining outs are then numbered 1 to n, and the hub is saved. For
 * example, a hub with 3 outs and a target of 5 gets 2 new outs numbered 4 and 5. If the counts
 * already match, nothing is renumbered or saved.
 */
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using System.Linq;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    internal static class OpsStarBoxHubOutCreator
    {
        public static void MakeHubOuts(IOpsStarBoxSlotSocketHub hub, int numOfOuts)
        {
            var childrenCount = hub.NumberOfOuts;
            if (numOfOuts == childrenCount)
            {
                return;
            }
            if (numOfOuts > childrenCount)
            {
                CreateNewOuts(hub, numOfOuts - childrenCount);
            }
            if (numOfOuts < childrenCount)
            {
                DeleteRedundantOuts(hub, childrenCount - numOfOuts);
            }

            // Runs after any addition or removal, so the numbers stay contiguous from 1.
            RenumberHubOuts(hub);

            hub.Save();
        }

        private static void RenumberHubOuts(IOpsStarBoxSlotSocketHub hub)
        {
            var counter = 1;
            var hubOuts = hub.GetChildren<IOpsStarBoxSlotSocketHubOut>();
            foreach (var hubOut in hubOuts)
            {
                // Numbers are strings in child order: "1", "2", and so on. Each out is saved on
                // its own.
                hubOut.OutNumber = counter.ToString();
                counter++;
                hubOut.SaveMe();
            }
        }

        private static void DeleteRedundantOuts(IAcadObject hub, int numOfDel)
        {
            var hubOuts = hub.GetChildren<IOpsStarBoxSlotSocketHubOut>();
            for (int i = 0; i < numOfDel; i++)
            {
                // Takes the current last out each pass. Removing it from the list means the next
                // pass reaches the one before it. Once the list is empty, later passes do nothing.
                var d = hubOuts.LastOrDefault();
                d?.Delete();
                if (d != null) hubOuts.Remove(d);
            }
        }

        private static void CreateNewOuts(IOpsStarBoxSlotSocketHub hub, int outNumber)
        {
            for (int i = 0; i < outNumber; i++)
            {
                var link = hub.Net.ObjectFactory.CreateDo<OpsStarBoxSlotSocketHubOut>(hub.AcId.paperId);
                // A new out inherits the hub's current topology and is created on the hub's paper
                // id.
                link.HubOutTopology = hub.HubOutTopology;
                hub.AddChild(link);
            }
        }
    }
}
