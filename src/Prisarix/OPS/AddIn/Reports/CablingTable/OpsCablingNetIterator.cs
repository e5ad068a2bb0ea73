/*
 * Walks every bus segment reachable from the master devices of a loaded net and passes each usable
 * segment to a callback supplied by the caller. IterateByNet takes the nodes that are bus devices
 * flagged as master and sorts them with DeviceComparer. It then visits each master slot socket of
 * each device, and each segment of that socket's bus net, in order. A segment is skipped when it
 * is not taken into account or when either end is not a point item, so the callback always gets
 * two point items, the segment and its socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using static Prisarix.OPS.Module.OpsCableReportService;
using Prisarix.SCS;
using Prisarix.Studio;

namespace Prisarix.OPS.AddIn.Reports.CablingTable;

internal sealed class OpsCablingNetIterator
{
    private readonly Acad.IAcadNet _net;
    /// <summary>
    /// Called once for each accepted segment with its from point, its to point, the segment itself
    /// and the slot socket that owns it. The iterator keeps no results of its own.
    /// </summary>
    private readonly Action<IPointItem, IPointItem, BusSegmentItem, IOpsSlotSocket> _iteratorSegmentAction;

    public OpsCablingNetIterator(IAcadNet net, Action<IPointItem, IPointItem, BusSegmentItem, IOpsSlotSocket> iteratorSegmentAction)
    {
        _net = net;
        _iteratorSegmentAction = iteratorSegmentAction;

        Guard.ThrowIf.Argument.IsNull(iteratorSegmentAction, nameof(iteratorSegmentAction));
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    public void IterateByNet()
    {
        foreach (var masterDevice in GetMasterDevices(_net))
        {
            CollectDataFromDevice(masterDevice);
        }
    }

    private List<IBusDevice> GetMasterDevices(IAcadNet net)
    {
        var masterDevices =
            net.Nodes.OfType<IBusDevice>().Where(masterDevice => masterDevice.IsMasterDevice).ToList();

        // Sorting in place makes the order of callbacks follow DeviceComparer rather than the
        // order in which the net lists its nodes.
        masterDevices.InsertionSort(new DeviceComparer());
        return masterDevices;
    }

    private void CollectDataFromDevice(IAcadObject masterDevice)
    {
        foreach (var slotSocket in masterDevice.GetMasterSlotSockets())
        {
            CollectDataFromSlotSocket(slotSocket);
        }
    }

    private void CollectDataFromSlotSocket(IOpsSlotSocket slotSocket)
    {
        // A socket with no bus net contributes no segments.
        if (slotSocket.BusNet is null)
        {
            return;
        }

        foreach (var busSegment in slotSocket.BusNet.RootItem.BusSegments)
        {
            if (!busSegment.TakeIntoAccount)
            {
                continue;
            }

            if (busSegment.FromPoint is not IPointItem fromPoint)
            {
                continue;
            }

            if (busSegment.ToPoint is not IPointItem toPoint)
            {
                continue;
            }

            _iteratorSegmentAction(fromPoint, toPoint, busSegment, slotSocket);
        }
    }
}
