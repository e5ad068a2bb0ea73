/*
 * A route step at a slot socket of a bus device. The constructor records the socket and its owning
 * bus device and adds that device to BoxPointItem.RoutedList, so that later box searches skip it.
 * GetNextObject hands over the first unrouted link that has a master. The device's links are tried
 * first, then the socket's.
 */
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;
using System;
using System.Collections.Generic;

namespace Prisarix.OPS.BusBuilder
{
    public class BusPointItem : PointItem, IBusPointItem
    {
        public BusPointItem(IOpsSlotSocket slotSocket)
        {
            // A null socket leaves SlotSocket, MainObject and RoutedList untouched;
            // BusMainPointItem relies on this for its device constructor.
            if (slotSocket == null)
                return;
            SlotSocket = slotSocket;
            if (slotSocket.MainAcadNodeOwner is IBusDevice busDevice)
            {
                Text = busDevice.ToString();
            }

            MainObject = SlotSocket.OwnerWithType<IBusDevice>();
            BoxPointItem.RoutedList.Add(MainObject);
        }

        public IOpsSlotSocket SlotSocket { get; set; }


        public override IEnumerable<Enum> Images => new List<Enum>() { SlotSocket?.ParentObject?.Image };

        public override string Text
        {
            get => MainObject?.TitleName;
        }


        public IOpsBoxContactGroup NextContactGroup { get; private set; }

        /// <inheritdoc />
        public override object GetNextObject()
        {
            object result;
            if (MainObject != null)
            {
                var links = MainObject.GetChildren<IOpsBoxLink>();
                if (TryGetNextObject(links, out result))
                {
                    return result;
                }
            }

            if (SlotSocket != null)
            {
                var links = SlotSocket.GetChildren<IOpsBoxLink>();
                if (TryGetNextObject(links, out result))
                {
                    return result;
                }
            }

            return null;
        }

        private bool TryGetNextObject(IEnumerable<IOpsBoxLink> boxLinks, out object master)
        {
            master = null;
            foreach (var link in boxLinks)
            {
                // Marking the link routed means each link is handed over at most once across all
                // walks. NextContactGroup becomes null when the master's parent is not a contact
                // group.
                if (link.IsRouted || link.Master == null) continue;
                link.IsRouted = true;
                NextContactGroup = link.Master.ParentObject as IOpsBoxContactGroup;
                master = link.Master;
                return true;
            }

            return false;
        }
        public IEnumerable<IBoxPointItem> Boxes => GetChildren<IBoxPointItem>();
    }
}
