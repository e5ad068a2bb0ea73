/*
 * The starting point of a bus route, built either on a slot socket or directly on a device. From a
 * socket, GetNextObject follows the first non-return box link whose master group lies in a bus box
 * serving that socket. BusSegments gathers every BusSegmentItem found below this node.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.OPS.BusBuilder
{
    public sealed class BusMainPointItem : BusPointItem, IBusMainPointItem, IItemComposite
    {
        public BusMainPointItem(IOpsSlotSocket slotSocket) : base(slotSocket)
        {
        }

        /// <summary>
        /// The base constructor returns at once on null, so SlotSocket stays null and GetNextObject
        /// returns null; only MainObject is set here.
        /// </summary>
        public BusMainPointItem(IAcadObject device) : base(null)
        {
            MainObject = device;
        }

        public override IEnumerable<Enum> Images => new List<Enum>(){MainObject.Image};
        /// <inheritdoc />
        public override object GetNextObject()
        {
            if (SlotSocket == null)
            {
                return null;
            }

            var list = SlotSocket.GetChildren<IOpsBoxLink>();

            foreach (var link in list)
            {
                if (link.Master == null || link.IsReturn) continue;
                if (link.Master.ParentObject is not IOpsBusBox opsBusBox) continue;
                // The link is accepted only if its master's box serves this socket.
                if (opsBusBox.GetServeSocketList().Contains(SlotSocket))
                {
                    return link.Master;
                }
            }

            return null;
        }

        public IEnumerable<BusSegmentItem> BusSegments => GetBusSegments(this);

        /// <summary>
        /// Depth-first: segments are collected as found, and other composite children are searched
        /// recursively, but a segment's own children are not searched.
        /// </summary>
        private IEnumerable<BusSegmentItem> GetBusSegments(IItemComposite pointItem)
        {
            List<BusSegmentItem> busSegments = new List<BusSegmentItem>();

            foreach (var item in pointItem.Children)
            {
                if (item is BusSegmentItem busSegmentItem)
                {
                    busSegments.Add(busSegmentItem);
                }
                else if (item is IItemComposite itemComposite)
                {
                    busSegments.AddRange(GetBusSegments(itemComposite));
                }
            }

            return busSegments;
        }
    }
}
