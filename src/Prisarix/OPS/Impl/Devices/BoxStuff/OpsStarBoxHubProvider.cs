/*
 * Finds the hub that a star box keeps for a given slot socket, matched by AcId, and creates one if
 * none exists. A new hub copies the box's marking and gets its out topology from the socket's link
 * type. It is added under the box, and all modified objects are saved at once. On every call, the
 * hub's own slot socket then gets the source socket's link type.
 */
using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;
using System.Linq;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    public static class OpsStarBoxHubProvider
    {
        public static IBusDevice GetHub(IOpsStarBox starBox, IOpsSlotSocket slotSocket)
        {
            var hub = starBox.GetChildren<IOpsStarBoxSlotSocketHub>()
                .FirstOrDefault(h => h.SlotSocket.AcId == slotSocket.AcId);
            if (hub == null)
            {
                hub = starBox.Net.ObjectFactory.CreateDo<OpsStarBoxSlotSocketHub>(starBox.AcId.paperId);
                hub.SlotSocket.AcId = slotSocket.AcId;
                hub.Marking = starBox.Marking;

                // Optical and OpticalMm links get Star when the socket's bus slot type is Star,
                // and Nodes otherwise. All other link types get AllOut.
                if (slotSocket.LinkType == OpsLinkTypeEnum.Optical ||
                    slotSocket.LinkType == OpsLinkTypeEnum.OpticalMm)
                {
                    hub.HubOutTopology = slotSocket.BusSlotType == OpsTrainTopologyTypeEnum.Star
                        ? OpsHubOutTopology.Star
                        : OpsHubOutTopology.Nodes;
                }
                else
                {
                    hub.HubOutTopology = OpsHubOutTopology.AllOut;
                }

                // The hub is attached and both objects are marked modified before the bulk save.
                // This lets the save pick them up.
                starBox.AddChild(hub);
                hub.Modify();
                starBox.Modify();
                starBox.Net.ModelObjects.SaveMeModifiedObjects();
            }
            // A hub without its own slot socket skips the link check.
            var hubSlotSocket = hub.GetChild<IOpsSlotSocket>();
            if (hubSlotSocket != null)
            {
                CheckLinkData(slotSocket, hubSlotSocket);
            }

            return hub;
        }

        private static void CheckLinkData(IOpsSlotSocket slotSocket, IOpsSlotSocket hubSlotSocket)
        {
            // Writes and saves only on a mismatch, so repeated calls with the same link type cause
            // no save.
            if (slotSocket.LinkType != hubSlotSocket.LinkType)
            {
                hubSlotSocket.LinkType = slotSocket.LinkType;
                hubSlotSocket.SaveMe();
            }
        }
    }
}
