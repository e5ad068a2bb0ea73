/*
 * Models one step of a bus route that passes through a contact group of a bus box, and works out
 * where the route goes next. The constructor resolves the owning device, which must be a bus box,
 * and decides NeedWire from the object the route came from. GetNextObject picks an opposite group
 * of the box, then scans that group's slaves for an unrouted link to a socket or a chained group.
 * GetReturnWay does the same, but only accepts an opposite group from which a given device can be
 * reached. FindConnectedDevices and FindConnectedSlots do that reachability walk. The static
 * RoutedList is filled by BusPointItem and read here to skip devices already on a route.
 */
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Studio;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Prisarix.OPS.BusBuilder
{
    public sealed class BoxPointItem : PointItem, IBoxPointItem
    {
        /// <summary>
        /// prevObject is the object the route arrived from and is only used to decide NeedWire.
        /// Both arguments are required.
        /// </summary>
        [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
        public BoxPointItem(IOpsBoxContactGroup contactGroup, IAcadObject prevObject)
        {
            Guard.ThrowIf.Argument.IsNull(contactGroup);
            Guard.ThrowIf.Argument.IsNull(prevObject);
            ContactGroup = contactGroup;
            // The owning device must be a bus box; any other owner, or none, makes the guard below
            // throw.
            MainObject = contactGroup.OwnerWithType<IOpsDevice>();
            var opsBusBox = MainObject as IOpsBusBox;
            Guard.ThrowIf.Argument.IsNull(opsBusBox);
            BusBox = opsBusBox;

            // With OnlyReturn routing, a wire is needed when the route arrives from the group's
            // own return device.
            if (ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.OnlyReturn
                && prevObject == ContactGroup.DeviceReturn)
            {
                NeedWire = true;
            }
            // A wire is also needed when the route comes from another box and this group's device
            // is itself a contact group, as in a box-to-box chain.
            if (!NeedWire && prevObject is IOpsBusBox && ContactGroup.Device is IOpsBoxContactGroup)
            {
                NeedWire = true;
            }
            Text = $"{MainObject.TitleName} : {contactGroup.TitleName}";
        }

        public IOpsBoxContactGroup ContactGroup { get; private set; }

        public IOpsBusBox BusBox { get; }

        /// <summary>
        /// Set to the chosen opposite group by GetNextObject or GetReturnWay before they scan its
        /// slaves; it keeps its old value when they return null before that point.
        /// </summary>
        public IOpsBoxContactGroup NextContactGroup { get; private set; }
        public override object GetNextObject()
        {
            IOpsBoxContactGroup nextContactGroup = null;
            // In MixSerial mode the first opposite group is taken as is, without checking sockets
            // or RoutedList.
            if (ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.MixSerial)
            {
                var opposite = BusBox.GetOppositeGroups(ContactGroup);
                if (opposite.Count > 0)
                {
                    nextContactGroup = opposite[0];
                }
            }
            else
            {
                // Otherwise every slot socket reachable from each opposite group becomes a
                // candidate, tagged with that group.
                var trainObjectsList = new List<TrainObjects>();
                foreach (var group in BusBox.GetOppositeGroups(ContactGroup))
                {
                    var slotSocketList = FindConnectedSlots(group);
                    var thisSocket = ContactGroup.Device as IOpsSlotSocket;
                    if (slotSocketList.Count == 0) continue;
                    foreach (var slotSocket in slotSocketList)
                    {
                        // A socket whose parent object is already in RoutedList is skipped.
                        if (RoutedList.Contains(slotSocket.ParentObject))
                            continue;
                        // When both this group's socket and the candidate have a master, they must
                        // share the same AcId; if either master is null, the candidate is kept.
                        if (thisSocket?.Master != null && slotSocket.Master != null && thisSocket.Master.AcId != slotSocket.Master.AcId)
                            continue;
                        trainObjectsList.Add(new TrainObjects(slotSocket, group));
                    }
                }

                if (trainObjectsList.Count == 0)
                    return null;
                // TrainObjects compares by train number, so after sorting the first entry carries
                // the group of the candidate with the lowest number; e.g. sockets numbered 3 and 1
                // lead to the group of socket 1.
                trainObjectsList.InsertionSort();
                nextContactGroup = trainObjectsList[0].ContactGroup;
            }

            if (nextContactGroup == null)
                return null;
            NextContactGroup = nextContactGroup;
            foreach (var slave in nextContactGroup.SlaveList)
            {
                // Only unrouted box links count; null slaves and other reference types are
                // skipped.
                if (slave?.RefObject is not IOpsBoxLink { IsRouted: false } link) continue;
                // A link that ends on a device and sits on the next group's device is consumed: it
                // is marked routed at once, even if no socket is found for it.
                if (link.MainAcadNodeOwner is IOpsDevice && link.ParentObject == nextContactGroup.Device)
                {
                    link.IsRouted = true;
                    // The socket is normally a child of the link's parent; for a control-device
                    // link whose parent is itself a socket, that parent is used directly.
                    var socket = link.ParentObject?.GetChild<IOpsSlotSocket>();
                    if (link.MainAcadNodeOwner is IControlDevice && link.ParentObject is IOpsSlotSocket opsSlotSocket)
                    {
                        socket = opsSlotSocket;
                    }

                    if (socket != null)
                    {
                        return new BusPointItem(socket);
                    }
                }

                // A link parented by another contact group is marked routed even if the check
                // below does not match.
                if (link.ParentObject is not IOpsBoxContactGroup group) continue;
                link.IsRouted = true;
                var cg = group;
                Guard.ThrowIf.Variable.IsNull(cg);
                    
                // The chain continues only into a group whose device is the chosen group. Passing
                // this box as prevObject means the new item gets NeedWire, because its device is a
                // contact group.
                if (cg.Device == nextContactGroup)
                {
                    return new BoxPointItem(cg, MainObject);
                }
            }

            return null;
        }

        internal static List<IOpsDevice> FindConnectedDevices(IOpsBoxContactGroup cg)
        {
            return FindConnectedDevices(cg, new HashSet<IOpsBoxContactGroup>());
        }

        /// <summary>
        /// Walks from a contact group to the devices at the end of its chain. A device, or a
        /// socket's owning device, ends the walk with that one device. A group with no device, or
        /// an unknown device type, yields an empty list.
        /// </summary>
        private static List<IOpsDevice> FindConnectedDevices(IOpsBoxContactGroup cg, HashSet<IOpsBoxContactGroup> visited)
        {
            List<IOpsDevice> devices = new List<IOpsDevice>();

            if (cg.Device is IOpsDevice device)
            {
                if (!devices.Contains(device))
                {
                    devices.Add(device);
                }

                return devices;
            }

            if ((cg.Device as IOpsSlotSocket)?.MainAcadNodeOwner is IOpsDevice device1)
            {
                if (!devices.Contains(device1))
                {
                    devices.Add(device1);
                }

                return devices;
            }

            // The group's device is itself a contact group, so the walk looks one step further.
            if (cg.Device is IOpsBoxContactGroup group)
            {
                if (group.Device == null)
                {
                    return devices;
                }

                if (group.Device is IOpsDevice device2)
                {
                    if (!devices.Contains(device2))
                    {
                        devices.Add(device2);
                    }

                    return devices;
                }


                // Each group is expanded once per walk, so a cycle of groups that point back to
                // each other ends.
                if (group.Device is IOpsBoxContactGroup && group.ParentObject is IOpsBusBox opsBusBox && visited.Add(group))
                {
                    var oppositeGroup = opsBusBox.GetOppositeGroups(group);
                    foreach (var cgOpposite in oppositeGroup)
                    {
                        var returningDevice = FindConnectedDevices(cgOpposite, visited);
                        if (returningDevice.Count == 0) continue;
                        foreach (var opsDevice in returningDevice)
                        {
                            if (!devices.Contains(opsDevice))
                            {
                                devices.Add(opsDevice);
                            }
                        }
                    }
                }
            }

            return devices;
        }

        /// <summary>
        /// Walks from a contact group to the slot sockets at the end of its chain, following the
        /// same steps as FindConnectedDevices but collecting sockets.
        /// </summary>
        private static List<IOpsSlotSocket> FindConnectedSlots(IOpsBoxContactGroup cg)
        {
            return FindConnectedSlots(cg, new HashSet<IOpsBoxContactGroup>());
        }

        private static List<IOpsSlotSocket> FindConnectedSlots(IOpsBoxContactGroup cg, HashSet<IOpsBoxContactGroup> visited)
        {
            List<IOpsSlotSocket> slots = new List<IOpsSlotSocket>();

            if (cg.Device is IOpsSlotSocket opsSlotSocket)
            {
                if (!slots.Contains(opsSlotSocket))
                {
                    slots.Add(opsSlotSocket);
                }

                return slots;
            }

            {
                // A chained group with no device ends the walk with an empty list.
                if (cg.Device is IOpsBoxContactGroup group)
                {
                    if (group.Device == null)
                    {
                        return slots;
                    }

                    if (group.Device is IOpsSlotSocket socket)
                    {
                        if (!slots.Contains(socket))
                        {
                            slots.Add(socket);
                        }

                        return slots;
                    }


                    // The group is expanded only when it chains to a further group inside a bus
                    // box, and at most once per walk, because visited.Add returns false on a
                    // repeat visit; results from all opposite groups are merged without
                    // duplicates.
                    if (group is { Device: IOpsBoxContactGroup, ParentObject: IOpsBusBox opsBusBox } && visited.Add(group))
                    {
                        var oppositeGroup = opsBusBox.GetOppositeGroups(group);
                        foreach (var cgOpposite in oppositeGroup)
                        {
                            var returningDevice = FindConnectedSlots(cgOpposite, visited);
                            if (returningDevice.Count == 0) continue;
                            foreach (var opsDevice in returningDevice)
                            {
                                if (!slots.Contains(opsDevice))
                                {
                                    slots.Add(opsDevice);
                                }
                            }
                        }
                    }
                }
            }

            return slots;
        }
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public bool NeedWire { get; private set; }


        public override IEnumerable<Enum> Images => new List<Enum>() { OpsImages.OpsImages.BusBox };
        /// <summary>
        /// Looks for the way back to mainObject. The first opposite group from which mainObject is
        /// reachable is chosen, and its slaves are then scanned. Unlike GetNextObject, it neither
        /// checks nor sets IsRouted.
        /// </summary>
        public IPointItem GetReturnWay(IOpsDevice mainObject)
        {
            IOpsBoxContactGroup nextContactGroup = null;

            if (ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.MixSerial)
            {
                var opposite = BusBox.GetOppositeGroups(ContactGroup);
                if (opposite.Count > 0)
                {
                    nextContactGroup = opposite[0];
                }
            }
            else
            {
                // Groups are tried in the box's order, and the loop stops at the first group whose
                // connected devices include mainObject.
                foreach (var group in BusBox.GetOppositeGroups(ContactGroup))
                {
                    var connectedDevices = FindConnectedDevices(group);
                    if (connectedDevices.Count == 0) continue;
                    foreach (var opsDevice in connectedDevices)
                    {
                        if (mainObject != opsDevice) continue;
                        nextContactGroup = group;
                        break;
                    }
                    if (nextContactGroup != null)
                    {
                        break;
                    }
                }
                if (nextContactGroup == null)
                    return null;
            }

            if (nextContactGroup == null)
                return null;
            NextContactGroup = nextContactGroup;
            foreach (var slave in nextContactGroup.SlaveList)
            {
                if (slave.RefObject is not IOpsBoxLink link) continue;
                // A link owned by mainObject itself closes the route back at the main device.
                if (link.MainAcadNodeOwner == mainObject)
                {
                    return new BusMainPointItem(mainObject);
                }

                if (link.ParentObject is not IOpsBoxContactGroup group) continue;

                var cg = group;
                if (cg.Device == nextContactGroup)
                {
                    // Otherwise the route continues through a chained group whose device is the
                    // chosen group, as in GetNextObject.
                    return new BoxPointItem(cg, MainObject);
                }
            }

            return null;
        }

        /// <summary>
        /// Static, so every instance shares it. The BusPointItem constructor adds each socket's bus
        /// device to it, and GetNextObject skips sockets whose parent object is listed.
        /// </summary>
        public static List<IAcadObject> RoutedList { get; } = new List<IAcadObject>();

        /// <summary>
        /// Pairs a candidate opposite group with the train number of the socket it leads to, so
        /// that candidates can be sorted.
        /// </summary>
        internal sealed class TrainObjects : IComparable<TrainObjects>
        {
            public TrainObjects(IOpsSlotSocket slotSocket, IOpsBoxContactGroup contactGroup)
            {
                Guard.ThrowIf.Argument.IsNull(contactGroup);
                Guard.ThrowIf.Argument.IsNull(slotSocket);

                OrderNumber = slotSocket.TrainNumber;
                ContactGroup = contactGroup;
            }

            public int OrderNumber { get; }

            public IOpsBoxContactGroup ContactGroup { get; }
            /// <summary>
            /// Explicit implementation, reached through IComparable&lt;TrainObjects&gt;. A null
            /// other sorts before this item; otherwise only the train numbers are compared.
            /// </summary>
            int IComparable<TrainObjects>.CompareTo(TrainObjects other)
            {
                if (other == null) return 1;
                if (ReferenceEquals(this, other)) return 0;
                return OrderNumber.CompareTo(other.OrderNumber);
            }
        }
    }
}
