/*
 * Builds the fire schema model from design devices. Callers create the root controller, then
 * sockets, fire zones, zone devices and connections, and the factory attaches each new element to
 * its parent or to Model. Each element kind draws its SchemaId from its own counter, so ids are
 * unique only within one kind. Zone devices are remembered by design device id so that connections
 * created afterwards can look up their zone index; a device not yet placed in a zone yields -1. An
 * address may be one number or a range, and each address in a range becomes its own zone device or
 * connection.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using Generator;
    using global::Prisarix.Data;
    using OPS.Db.Enums;
    using OPS.Interfaces.OpsDeviceShells;
    using OPS.Interfaces.OpsDeviceShells.FireAlarm;
    using OPS.Module;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Prisarix.Acad;
    using global::Prisarix.CAE.RoomsAndFloors;
    using global::Prisarix.OPS.Localization;
    using global::Prisarix.Platform.Localization;
    using OPS.Module.PointSensorZones.ZoneBuilder;

    public sealed class OpsFireSchemaModelElementFactory
    {
        public OpsFireSchemaModel Model { get; } = new OpsFireSchemaModel();
        private int _zoneId = 1;
        /// <summary>
        /// Counters are incremented before use, so a counter starting at -1 hands out 0 first, then
        /// 1, and so on.
        /// </summary>
        private int _socketId = -1;
        private int _controllerId = -1;
        private int _deviceId = -1;
        private int _connectionId = -1;

        /// <summary>
        /// Maps a design device id to the first schema device built for it. With a range address
        /// only the device for the first address is kept, because TryAdd leaves an existing key
        /// unchanged.
        /// </summary>
        private readonly Dictionary<GlobalId, OpsSchemaDevice> _opsSchemaDevices = new Dictionary<GlobalId, OpsSchemaDevice>();

        /// <summary>
        /// Replaces Model.Controller, so the model holds a single root; later calls overwrite the
        /// earlier root.
        /// </summary>
        public void CreateRootController(IOpsDevice mainControlDevice)
        {
            Guard.ThrowIf.Argument.IsNull(mainControlDevice, nameof(mainControlDevice));
            Model.Controller = CreateControllerInner(mainControlDevice);
        }

        /// <summary>
        /// A slave controller is not added to Model directly; it can be reached only through the
        /// interface socket it is attached to.
        /// </summary>
        public OpsSchemaController CreateSlaveController(IOpsDevice controlDevice, OpsSchemaInterfaceSlotSocket interfaceSlotSocket)
        {
            var model = CreateControllerInner(controlDevice);
            interfaceSlotSocket.SlaveSchemaControllers.Add(model);
            return model;
        }

        /// <summary>
        /// IOpsControlDevice is tested first, so a device implementing both interfaces goes through
        /// that overload. Any other device type throws.
        /// </summary>
        private OpsSchemaController CreateControllerInner(IOpsDevice device)
        {
            if (device is IOpsControlDevice controlDevice)
            {
                return CreateController(controlDevice);
            }

            if (device is IOpsController opsController)
            {
                return CreateController(opsController);
            }

            throw new ArgumentOutOfRangeException();
        }

        private OpsSchemaController CreateController(IOpsControlDevice controlDevice)
        {
            Guard.ThrowIf.Argument.IsNull(controlDevice, nameof(controlDevice));
            // A missing Db gives the name "-" and a null label gives an empty string, so the
            // schema never holds null for these texts.
            return new OpsSchemaController
            {
                SchemaId = GetNextControllerId(),
                DbName = controlDevice.Db?.DbName ?? "-",
                Label = controlDevice.Label ?? "",
                Index = controlDevice.ControlDeviceNumber,
            };
        }

        private OpsSchemaController CreateController(IOpsController controlDevice)
        {
            Guard.ThrowIf.Argument.IsNull(controlDevice, nameof(controlDevice));
            return new OpsSchemaController
            {
                SchemaId = GetNextControllerId(),
                DbName = controlDevice.Db?.DbName ?? "-",
                Label = controlDevice.Label ?? "",
                Index = controlDevice.ControlDeviceNumber,
            };
        }

        /// <summary>
        /// The zone is registered in Model.FireZones as it is created; its SchemaId is the index
        /// that zone devices and connections later refer to.
        /// </summary>
        public OpsSchemaFireZone CreateFireZone(FloorFireZone fireZone)
        {
            Guard.ThrowIf.Argument.IsNull(fireZone, nameof(fireZone));
            var zone = new OpsSchemaFireZone
            {
                SchemaId = GetNextZoneId(),
                Name = fireZone.ZoneName,
                RoomNames = fireZone.RoomNumbers,
            };

            Model.FireZones.Add(zone);
            return zone;
        }

        /// <summary>
        /// If the address parses in neither form, nothing is created and no error is raised.
        /// Example: "12" adds one device at address 12, while "4-6" adds three devices at 4, 5 and
        /// 6, all with the same name and zone.
        /// </summary>
        public void CreateZoneDevice(IOpsDeviceWithKzProtection device, OpsSchemaFireZone schemaFireZone)
        {
            Guard.ThrowIf.Argument.IsNull(schemaFireZone, nameof(schemaFireZone));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));
            var addressString = GetDeviceAddress(device);

            if (AddressIntRangeConverter.TryGetSimpleAddress(addressString, out var address))
            {
                CreateZoneDevice(device, schemaFireZone, address);
                return;
            }

            if (AddressIntRangeConverter.TryGetMultipleAddress(addressString, out var addresses))
            {
                foreach (var singleAddress in addresses)
                {
                    CreateZoneDevice(device, schemaFireZone, singleAddress);
                }
            }
        }

        /// <summary>
        /// FireZoneIndex stores the zone's SchemaId; GetDeviceZoneIndex reads it back when
        /// connections are built.
        /// </summary>
        private void CreateZoneDevice(IOpsDevice device, OpsSchemaFireZone schemaFireZone, int address)
        {
            var zoneDevice = new OpsSchemaDevice
            {
                SchemaId = GetNextDeviceId(),
                Name = device.Label,
                DbName = device.Db.DbName,
                Address = address,
                FireZoneIndex = schemaFireZone.SchemaId,
                DeviceType = GetDeviceFunction(device),
            };

            schemaFireZone.Devices.Add(zoneDevice);
            _opsSchemaDevices.TryAdd(device.AcId, zoneDevice);
        }

        /// <summary>
        /// The order of checks decides the result: sensors first, then notifiers split into voice
        /// or sound, then control-and-operation devices split into control or relay. Any other
        /// device falls back to Sensor.
        /// </summary>
        private FireSchemaDeviceFunction GetDeviceFunction(IOpsDevice device)
        {
            if (device is IOpsFireSensor)
            {
                return FireSchemaDeviceFunction.Sensor;
            }

            if (device is IOpsNotifier notifier)
            {
                if (notifier.Db.NotifierType == OpsNotifierTypeEnum.VOICE)
                {
                    return FireSchemaDeviceFunction.VoiceNotification;
                }

                return FireSchemaDeviceFunction.SoundNotification;
            }

            if (device is IOpsControlAndOperationDevice controlAndOperationDevice)
            {
                if (controlAndOperationDevice.Db.DbControlAndOperationDeviceType == OpsControlAndOperationDeviceTypeEnum.CONTROL)
                {
                    return FireSchemaDeviceFunction.ControlAddressDevice;
                }

                return FireSchemaDeviceFunction.ControlRelayDevice;
            }

            return FireSchemaDeviceFunction.Sensor;
        }

        /// <summary>
        /// IsInput depends only on the bus purpose here, whereas CreateSocket also requires a BUS
        /// link.
        /// </summary>
        public OpsSchemaInterfaceSlotSocket CreateInterfaceSocket(IOpsSlotSocket interfaceSocket, OpsSchemaController modelController)
        {
            Guard.ThrowIf.Argument.IsNull(modelController, nameof(modelController));
            Guard.ThrowIf.Argument.IsNull(interfaceSocket, nameof(interfaceSocket));
            var model = new OpsSchemaInterfaceSlotSocket
            {
                SchemaId = GetNextSocketId(),
                Name = interfaceSocket.Name,
                IsInput = interfaceSocket.BusPurposeEnum == OpsTrainPurpose.INPUT,
            };

            modelController.InterfaceSlots.Add(model);
            return model;
        }

        public OpsSchemaSlotSocket CreateSocket(IOpsSlotSocket socket, OpsSchemaController schemaController)
        {
            Guard.ThrowIf.Argument.IsNull(schemaController, nameof(schemaController));
            Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));
            var model = new OpsSchemaSlotSocket
            {
                SchemaId = GetNextSocketId(),
                TrainId = socket.TrainNumber,
                Name = socket.Name,
                TitleInDevice = socket.TitleName,
                AddressCount = socket.AddressCount,
                IsInput = socket is { BusPurposeEnum: OpsTrainPurpose.INPUT, LinkType: OpsLinkTypeEnum.BUS },
                SlotType = GetSlotType(socket),
                IsFireSlot = IsFireBusSocket(socket),
                IsAccessControlSlot = IsAccessControlBusSocket(socket),
                IsAddressSlot = socket.AddressTypeConnection,
            };

            schemaController.Slots.Add(model);
            return model;
        }

        /// <summary>
        /// EL links split into Relay or Power by their electrical link type, and INTERFACE, MFDNZ
        /// and ADDRESS_BUS all map to Interface. Any link type not listed throws.
        /// </summary>
        private OpsSchemaSlotSocketType GetSlotType(IOpsSlotSocket socket)
        {
            switch (socket.LinkType)
            {
                case OpsLinkTypeEnum.BUS:
                    return OpsSchemaSlotSocketType.Bus;
                case OpsLinkTypeEnum.INTERFACE:
                case OpsLinkTypeEnum.MFDNZ:
                    return OpsSchemaSlotSocketType.Interface;
                case OpsLinkTypeEnum.EL:
                    if (socket.ElLinkType == ElLinkTypeEnum.RELAY)
                    {
                        return OpsSchemaSlotSocketType.Relay;
                    }
                    return OpsSchemaSlotSocketType.Power;
                case OpsLinkTypeEnum.ADDRESS_BUS:
                    return OpsSchemaSlotSocketType.Interface;
                default:
                    throw new ArgumentOutOfRangeException(nameof(socket.LinkType), socket.LinkType, null);
            }
        }

        /// <summary>
        /// Only BUS sockets can be fire buses. The match compares the socket's device type names
        /// with the current localized fire bus text.
        /// </summary>
        private bool IsFireBusSocket(IOpsSlotSocket socket)
        {
            if (socket.LinkType != OpsLinkTypeEnum.BUS)
            {
                return false;
            }

            var fireBusDeviceTypeName = ObjectLibOpsLocalizationDictionary.FireAlarmBus.GetLocalizedString();

            return socket.DeviceTypes.Contains(fireBusDeviceTypeName);
        }

        private bool IsAccessControlBusSocket(IOpsSlotSocket socket)
        {
            if (socket.LinkType != OpsLinkTypeEnum.BUS)
            {
                return false;
            }

            var accessControlDeviceTypeName = ObjectLibOpsLocalizationDictionary.AccessControlBus.GetLocalizedString();

            return socket.DeviceTypes.Contains(accessControlDeviceTypeName);
        }

        /// <summary>
        /// A single address takes the first output socket for its zone lookup. A range numbers its
        /// addresses 1, 2, 3…: for "7-9", address 7 uses output 1, 8 uses output 2 and 9 uses
        /// output 3.
        /// </summary>
        public void CreateConnection(IOpsDeviceWithKzProtection device, OpsSchemaSlotSocket schemaSlotSocket, OpsNetFireZones fireZones)
        {
            var addressString = GetDeviceAddress(device);

            if (AddressIntRangeConverter.TryGetSimpleAddress(addressString, out var address))
            {
                var fireZoneIndex = GetDeviceZoneIndex(device, 1);
                CreateConnection(device, schemaSlotSocket, fireZones, address, fireZoneIndex);
                return;
            }

            if (AddressIntRangeConverter.TryGetMultipleAddress(addressString, out var addresses))
            {
                var outIndex = 1;
                foreach (var singleAddress in addresses)
                {
                    var fireZoneIndex = GetDeviceZoneIndex(device, outIndex);
                    outIndex++;
                    CreateConnection(device, schemaSlotSocket, fireZones, singleAddress, fireZoneIndex);
                }
            }
        }

        /// <summary>
        /// For a control-and-operation device, the zone is that of the first fire sensor on its
        /// outIndex-th output socket (1-based). Any other device is looked up among the zone
        /// devices already created. The result is -1 when there is no such socket, no sensor on it,
        /// or no recorded device.
        /// </summary>
        private int GetDeviceZoneIndex(IAcadObject device, int outIndex)
        {
            if (device is IOpsControlAndOperationDevice controlDevice)
            {
                var outSockets = controlDevice.GetChildren<IOpsSlotSocket>().Where(IsControlDeviceOutputSocket).ToList();

                var controlDeviceSocket = outSockets.Count >= outIndex ? outSockets[outIndex - 1] : null;
                if (controlDeviceSocket == null)
                {
                    return -1;
                }

                var firstConnectionSensor = controlDeviceSocket.GetOrderedDeviceList().OfType<IOpsFireSensor>().FirstOrDefault();
                if (firstConnectionSensor == null)
                {
                    return -1;
                }

                // The call recurses with the sensor. Unless the sensor is itself a
                // control-and-operation device, it takes the lookup branch below, where outIndex
                // is not used.
                return GetDeviceZoneIndex(firstConnectionSensor, 0);
            }

            if (_opsSchemaDevices.TryGetValue(device.AcId, out var schemaDevice))
            {
                return schemaDevice.FireZoneIndex;
            }

            return -1;
        }

        /// <summary>
        /// Every socket counts as an output except interface sockets and power buses; output
        /// numbering follows the order GetChildren returns.
        /// </summary>
        private bool IsControlDeviceOutputSocket(IOpsSlotSocket slotSocket)
        {
            if (slotSocket.LinkType == OpsLinkTypeEnum.INTERFACE)
            {
                return false;
            }

            if (slotSocket is { LinkType: OpsLinkTypeEnum.BUS, BusPurposeEnum: OpsTrainPurpose.POWER })
            {
                return false;
            }

            return true;
        }

        private void CreateConnection(IOpsDeviceWithKzProtection device, OpsSchemaSlotSocket schemaSlotSocket, OpsNetFireZones fireZones,
            int address, int fireZoneIndex)
        {
            // Room is empty when the device lies in no room contour. Unlike FireZoneIndex, the
            // fire zone name comes from the fireZones argument rather than from the recorded zone
            // devices.
            var schemaConnection = new OpsSlotSocketConnection
            {
                SchemaId = GetNextConnectionId(),
                DeviceName = device.Db.DbName,
                DeviceLabel = device.Label,
                Address = address,
                Room = device.GetContour<RoomContour>()?.RoomName ?? "",
                FireZone = fireZones.GetDeviceFloorFireZone(device).ZoneName,
                FireZoneIndex = fireZoneIndex,
                DeviceType = GetDeviceFunction(device),
            };

            schemaSlotSocket.Connections.Add(schemaConnection);
        }

        /// <summary>
        /// Annunciators and notifiers carry their address in AddressTrainNumber, and every other
        /// device carries it in TrainNumberForMarkingStr. The string may be a number or a range.
        /// </summary>
        private string GetDeviceAddress(IOpsDevice device)
        {
            if (device is IOpsAnnunciator annunciator)
            {
                return annunciator.AddressTrainNumber;
            }

            if (device is IOpsNotifier notifier)
            {
                return notifier.AddressTrainNumber;
            }

            return device.TrainNumberForMarkingStr;
        }

        private int GetNextZoneId()
        {
            _zoneId++;
            return _zoneId;
        }

        private int GetNextControllerId()
        {
            _controllerId++;
            return _controllerId;
        }

        private int GetNextSocketId()
        {
            _socketId++;
            return _socketId;
        }

        private int GetNextDeviceId()
        {
            _deviceId++;
            return _deviceId;
        }

        private int GetNextConnectionId()
        {
            _connectionId++;
            return _connectionId;
        }
    }
}
