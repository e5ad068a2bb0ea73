/*
 * Extension and helper methods that walk from an OPS device up to its master devices through slot
 * sockets and build the marks shown for it. Most lookups take the device's slot-socket children,
 * sort them with SlotSocketComparerDescending, and pick the first slave socket whose Master is
 * another slot socket; the owner of that master socket is the upstream node. The marking methods
 * then branch on the node's type, such as short-circuit protection device, control device or
 * controller, and fall back to "X" when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.NotifierAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.SCS;
using Prisarix.Studio;

namespace Prisarix.OPS.Static;
public static class OpsDeviceMethods
{
    /// <summary>
    /// Placeholder mark returned when no upstream device or usable mark is found;
    /// MarkControlDeviceMarkControllerDevice compares against it to decide which marks are known.
    /// </summary>
    private const string UnknownMark = "X";

    public static IEnumerable<IOpsBoxContactGroup> GetBoxContactGroup(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        return device.GetChildren<IOpsBoxContactGroup>().ToList();
    }
    public static IAcadObject GetNodeOfMasterSlot(IAcadObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // Null when no slave socket has a slot-socket master.
        return GetMasterSlotSocket(device)?.OpsDevice;
    }
    private static IOpsSlotSocket GetMasterSlotSocket(IAcadObject device)
    {
        var slotSockets = device.GetChildren<IOpsSlotSocket>();

        // The descending order puts BrokenCord first, then Slave and ByServiceCord, then Slot,
        // then BrokenSlave. Slot sockets are ordered Input, ByProductionTrain, Output, Other. Any
        // unlisted link or address type makes the comparer throw.
        CollectionUtills.InsertionSort(slotSockets, new SlotSocketComparerDescending());

        IOpsSlotSocket? masterSlotSocket = null;

        foreach (var socket in slotSockets)
        {
            // Only slave sockets whose master is itself a slot socket count, and the loop stops at
            // the first one in sorted order.
            if (socket.IsSlotSlave && socket.Master is IOpsSlotSocket opsSlotSocket)
            {
                masterSlotSocket = opsSlotSocket;

                break;
            }
        }

        return masterSlotSocket;
    }

    public static DeviceMarkInfo GetMarkOfControlDevice(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        var outerMark = string.Empty;

        var node = GetNodeOfMasterSlot(device);
        if (node == null)
        {
            // No upstream node: the result has no device and the mark X.
            return new DeviceMarkInfo(null, UnknownMark);
        }

        if (node is IOpsShortCircuitProtectionDevice shortCircuitProtectionDevice)
        {
            // A short-circuit protection device supplies its own controller mark, which is
            // returned without an empty check.
            return new DeviceMarkInfo(shortCircuitProtectionDevice, shortCircuitProtectionDevice.MarkControllerDevice);
        }

        if (node is IMasterDeviceNumberProvider masterDeviceNumberProvider)
        {
            outerMark = masterDeviceNumberProvider.MasterDeviceNumber;
        }

        // A node that is not a master number provider, or that gives an empty number, is still
        // returned, with the mark X.
        return string.IsNullOrEmpty(outerMark) 
            ? new DeviceMarkInfo(node, UnknownMark) 
            : new DeviceMarkInfo(node, outerMark);
    }

    /// <summary>
    /// Looks past pass-through owners. If the master socket belongs to a short-circuit protection
    /// device, or to a control device that does not start a new train, that owner's own master slot
    /// is returned. Otherwise the socket itself is returned.
    /// </summary>
    private static IOpsSlotSocket? GetMasterSlot(IOpsSlotSocket masterSlot)
    {
        if (masterSlot.OpsDevice is IOpsShortCircuitProtectionDevice device)
        {
            return device.GetMasterSlot();
        }

        if (masterSlot.OpsDevice is IControlDevice { IsStartNewTrain: false } controlDevice)
        {
            return controlDevice.GetMasterSlot();
        }

        return masterSlot;
    }

    public static string GetSlaveTrainNumber(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // X when there is no master slot or its train name is empty.
        var res = device.GetMasterSlot()?.TrainName;

        if (string.IsNullOrEmpty(res))
        {
            res = UnknownMark;
        }

        return res;
    }
    public static string GetSlaveTrainLabel(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // Same fallback as GetSlaveTrainNumber, but it uses the slot's Marking instead of its
        // train name.
        var res = device.GetMasterSlot()?.Marking;

        if (string.IsNullOrEmpty(res))
        {
            res = UnknownMark;
        }

        return res;
    }
    public static IOpsSlotSocket? GetMasterSlot(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        var slotSockets = device.GetChildren<IOpsSlotSocket>();

        CollectionUtills.InsertionSort(slotSockets, new SlotSocketComparerDescending());

        foreach (var socket in slotSockets)
        {
            if (socket.IsSlotSlave && socket.Master is IOpsSlotSocket opsSlotSocket)
            {
                // Unlike GetMasterSlotSocket, the found master goes through the private overload,
                // so the result may belong to a device further upstream.
                return GetMasterSlot(opsSlotSocket);
            }
        }

        return null;
    }

    public static string OpsTrainTableMark(this IOpsDevice device)
    {
        // A control device is checked first, so an object that is both a control device and a
        // controller takes this branch.
        if (device is IOpsControlDevice)
        {
            string label = device.Label;
            if (!string.IsNullOrEmpty(device.Db?.DbName))
            {
                label += $"\n({device.Db.DbName})";
            }

            return label;
        }

        if (device is IOpsController)
        {
            string label = device.Label;
            string mainMaster = GetMainMasterName(device);
            if (!string.IsNullOrEmpty(mainMaster))
            {
                // Example: controller label "K1", main master "P2" and Db name "Main" give
                // "K1(P2)\n(Main)".
                label += $"({mainMaster})";
            }

            if (!string.IsNullOrEmpty(device.Db?.DbName))
            {
                label += $"\n({device.Db.DbName})";
            }

            return label;
        }

        // Devices that are neither control devices nor controllers get an empty mark.
        return string.Empty;
    }

    private static string GetMainMasterName(IOpsDevice device)
    {
        var slotSockets = device.GetChildren<IOpsSlotSocket>();

        CollectionUtills.InsertionSort(slotSockets, new SlotSocketComparerDescending());

        foreach (var socket in slotSockets)
        {
            // Unlike GetMasterSlotSocket, the socket need not be a slave; the first sorted socket
            // whose master has an owning device supplies the name.
            if (socket.Master is IOpsSlotSocket opsSlotSocket && opsSlotSocket.OpsDevice != null)
            {
                return opsSlotSocket.OpsDevice.Label;
            }
        }

        return string.Empty;
    }

    public static bool CheckIfDeviceShouldBeMarked(IOpsDevice device, IOpsSlotSocket? masterSlot)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        if (masterSlot == null)
        {
            return false;
        }

        foreach (var port in device.PortList)
        {
            // CompareSlotSockets(masterSlot, other) >= 0 means the other master ranks with or
            // before masterSlot. Example: masterSlot of link type Slot (order 2) against a Slave
            // master (order 3) gives 1, so the method returns false. It returns true only when
            // every port master ranks strictly after masterSlot, or when no port has a slot-socket
            // master.
            if (port is IOpsSlotSocket { Master: IOpsSlotSocket opsSlotSocket } &&
                SlotSocketComparerDescending.CompareSlotSockets(masterSlot, opsSlotSocket) >= 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Mark the device node.
    /// </summary>
    /// <param name="device">Device.</param>
    /// <returns>Device node.</returns>
    /// <exception cref="ArgumentException"> Throw if arguments is null. </exception>
    public static DeviceMarkInfo MarkControlDevice(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        IOpsControlDevice? controlDevice;

        if (device is IOpsControlDevice currentControlDevice)
        {
            // A control device marks itself with its own number.
            return new DeviceMarkInfo(currentControlDevice, currentControlDevice.ControlDeviceNumber);
        }

        var node = GetNodeOfMasterSlot(device);

        // For controllers and control-and-operation devices the search goes up one more level, and
        // the control device must be the master node of that node.
        if (node is IOpsControlDevice opsControlDevice)
        {
            controlDevice = opsControlDevice;
        }
        else if (node is IOpsController)
        {
            controlDevice = GetNodeOfMasterSlot(node) as IOpsControlDevice;
        }
        else if (node is IOpsControlAndOperationDevice)
        {
            controlDevice = GetNodeOfMasterSlot(node) as IOpsControlDevice;
        }
        else if (node is IOpsShortCircuitProtectionDevice deviceBySCP)
        {
            // A short-circuit protection device supplies its MarkControlDevice directly, without
            // an empty check.
            return new DeviceMarkInfo(deviceBySCP, deviceBySCP.MarkControlDevice);
        }
        else
        {
            controlDevice = null;
        }

        if (controlDevice == null)
        {
            return new DeviceMarkInfo(null, UnknownMark);
        }

        // The number is returned as it is, so an empty control device number is not replaced with
        // X here.
        return new DeviceMarkInfo(controlDevice, controlDevice.ControlDeviceNumber);
    }
    /// <summary>
    /// Mark the controller device node.
    /// </summary>
    /// <param name="device">Device.</param>
    /// <returns>Controller node.</returns>
    /// <exception cref="ArgumentException"> Throw if arguments is null. </exception>
    public static DeviceMarkInfo MarkControllerDevice(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // These device kinds take their controller straight from the node above them, which must
        // be an IControlDevice; all other devices go through GetMarkOfControlDevice.
        if (device is IOpsShortCircuitProtectionDevice or IOpsCommutationDevice or IOpsReservePowerSupply or IOpsSecurityCamera)
        {
            var controlDevice = GetNodeOfMasterSlot(device) as IControlDevice;

            if (controlDevice == null)
            {
                return new DeviceMarkInfo(null, UnknownMark);
            }
            else
            {
                var markCont = controlDevice.ControlDeviceNumber;
                return string.IsNullOrEmpty(markCont) 
                    ? new DeviceMarkInfo(controlDevice, UnknownMark) 
                    : new DeviceMarkInfo(controlDevice, markCont);
            }
        }
        else
        {
            return device.GetMarkOfControlDevice();
        }
    }

    public static string MarkSlaveTrainNumber(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // Unlike the other lookups, the sockets are not sorted here, so the first slave socket in
        // GetChildren order decides the result.
        var slotSockets = device.GetChildren<IOpsSlotSocket>();

        foreach (var socket in slotSockets)
        {
            if (socket.IsSlotSlave && socket.Master is IOpsSlotSocket opsSlotSocket)
            {
                if (opsSlotSocket.OpsDevice is IOpsShortCircuitProtectionDevice shortCircuitProtectionDevice)
                {
                    return shortCircuitProtectionDevice.MarkSlaveTrainNumber;
                }
                else
                {
                    return string.IsNullOrEmpty(opsSlotSocket.TrainName) ? UnknownMark : opsSlotSocket.TrainName;
                }
            }
        }

        return UnknownMark;
    }

    public static string MarkControlDeviceMarkControllerDevice(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        var controllerDevice = device.MarkControllerDevice();
        var controlDevice    = device.MarkControlDevice();

        var markController = controllerDevice.MarkDevice;
        var markControl    = controlDevice.MarkDevice;

        // Record-struct equality compares both Device and MarkDevice, so when both lookups yield
        // the same pair, the control mark is dropped so it is not printed twice.
        if (controllerDevice == controlDevice && markController != UnknownMark && markControl != UnknownMark)
        {
            markControl = UnknownMark;
        }

        bool hasControllerMark = markController != UnknownMark;
        bool hasControlMark = markControl != UnknownMark;

        if (hasControllerMark && hasControlMark)
        {
            // Example: control mark "2" and controller mark "5" give "2.5"; when only one mark is
            // known, that mark alone is returned below.
            return $"{markControl}.{markController}";
        }

        if (hasControllerMark)
        {
            return markController;
        }

        if (hasControlMark)
        {
            return markControl;
        }

        // Reached only when both marks are X, which gives "X.X".
        return $"{markControl}.{markController}";
    }




    public static string MarkControlDeviceOrControllerOrAmplifier(this IOpsDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        var masterSlot    = GetMasterSlotSocket(device);

        // An IOpsSoundAmplifier found by OwnerWithType for the master socket takes precedence, and
        // its panel index becomes the mark.
        var amplifier = masterSlot?.OwnerWithType<IOpsSoundAmplifier>();

        if (amplifier == null)
        {
            return MarkControlDeviceMarkControllerDevice(device);
        }

        return amplifier.PanelIndexPrp.ToString();
    }
}
