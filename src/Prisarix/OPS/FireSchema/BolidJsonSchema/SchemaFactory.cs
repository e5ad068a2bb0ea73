/*
 * Builds a Bolid JSON schema by filling a template, deserialized from an embedded resource, with
 * rows derived from a fire schema model. CreateSchema runs fixed steps: controller name, fire
 * zones, connections on the master's first two bus slots, then slave controllers from the first
 * interface slot with their input, output and address connections. Each step copies a table's rows
 * into a list, appends rows and writes the array back, so template rows stay first. All connection
 * rows draw ids from one shared counter, and all results land in the single schema instance
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisarix.OPS.FireSchema.Model;
using Prisarix.OPS.Properties;
using Newtonsoft.Json;

namespace Prisarix.OPS.FireSchema.BolidJsonSchema
{
    public sealed class SchemaFactory
    {
        /// <summary>
        /// Mutated by every step and returned as is, so a second CreateSchema call on one factory
        /// appends to rows already added and keeps counting connection ids.
        /// </summary>
        private readonly JsonBolidSchema _schema;
        /// <summary>
        /// Next connection id; the first row gets 8, the next 9, shared across input and output
        /// tables.
        /// </summary>
        private int _inputOutputConnectionId = 8;
        /// <summary>
        /// Zero-filled arrays placed by reference into every output row and slave device row, so
        /// all those rows share these two array instances.
        /// </summary>
        private readonly int[] _outputRelatedZones = new int[32];
        private readonly int[] _outputRelatedZoneGroups = new int[4];

        public SchemaFactory()
        {
            _schema = CreateDefaultSchema();
        }

        /// <summary>
        /// Parses the resource on each call, giving each factory its own template to mutate.
        /// </summary>
        private JsonBolidSchema CreateDefaultSchema()
        {
            return JsonConvert.DeserializeObject<JsonBolidSchema>(Resources.FactoryConfig);
        }


        /// <summary>
        /// The Sirius step must precede the slave step: CreateDevice unboxes column 3 as long,
        /// while slave device rows store int there and would throw if the search reached them. It
        /// also gives Sirius connections the lower ids.
        /// </summary>
        public JsonBolidSchema CreateSchema(OpsFireSchemaModel fireSchemaModel)
        {
            Guard.ThrowIf.Argument.IsNull(fireSchemaModel, nameof(fireSchemaModel));
            OpsSchemaController controller = fireSchemaModel.Controller;
            CreateController(controller);
            CreateZone(controller, fireSchemaModel.FireZones);
            CreateInputOutputForSirius(controller);
            CreateSlaveControllers(controller);
            return _schema;
        }

        private void CreateDevice(int panelAddress)
        {
            // Json.NET reads integers in untyped arrays as long, hence the casts; no matching row
            // leaves the table unchanged.
            var device = _schema.device.rows.FirstOrDefault(c => (long)c[3] == panelAddress);
            if (device == null)
            {
                return;
            }

            long address = (long)device[0];
            // A negative first column is made positive, e.g. -3 becomes 3; a non-negative value is
            // left alone, so repeated calls change nothing.
            if (address < 0)
            {
                device[0] = -address;
            }
        }

        private void CreateInputOutputForSirius(OpsSchemaController opsController)
        {
            var inputs = new List<object[]>(_schema.input.rows);
            var outputs = new List<object[]>(_schema.output.rows);
            // Only bus slots count: the first maps to panel address 3 and table id 2, the second
            // to 4 and 3, and further bus slots are ignored.
            var slots = opsController.Slots.Where(x => x.SlotType == OpsSchemaSlotSocketType.Bus).ToList();
            if (slots.Count >= 1)
            {
                CreateDevice(3);
                inputs.AddRange(GetSlotInputConnections(slots[0], 2));
                outputs.AddRange(GetSlotOutputConnections(slots[0], 2));
            }

            if (slots.Count >= 2)
            {
                CreateDevice(4);
                inputs.AddRange(GetSlotInputConnections(slots[1], 3));
                outputs.AddRange(GetSlotOutputConnections(slots[1], 3));
            }

            _schema.input.rows = inputs.ToArray();
            _schema.output.rows = outputs.ToArray();
        }

        /// <summary>
        /// Keeps connections IsInputConnection accepts, in slot order; an unknown DeviceType
        /// throws.
        /// </summary>
        private List<object[]> GetSlotInputConnections(OpsSchemaSlotSocket slot, int siriusDeviceTableId)
        {
            var connections = new List<object[]>();
            foreach (var connection in slot.Connections)
            {
                if (IsInputConnection(connection))
                {
                    connections.Add(GetInputConnectionRow(connection, siriusDeviceTableId));
                }
            }

            return connections;
        }

        /// <summary>
        /// Complement of GetSlotInputConnections, so each connection lands in exactly one of the
        /// two tables.
        /// </summary>
        private List<object[]> GetSlotOutputConnections(OpsSchemaSlotSocket slot, int siriusDeviceTableId)
        {
            var connections = new List<object[]>();
            foreach (var connection in slot.Connections)
            {
                if (IsInputConnection(connection))
                {
                    continue;
                }

                connections.Add(GetOutputConnectionRow(connection, siriusDeviceTableId));
            }

            return connections;
        }

        /// <summary>
        /// Columns: next connection id, device table id, connection address, fixed values, the fire
        /// zone index with -1 replaced by 0xffff, and the label with null replaced by an empty
        /// string.
        /// </summary>
        private object[] GetInputConnectionRow(OpsSlotSocketConnection connection, int siriusDeviceTableId)
        {
            return new object[]
            {
                GetNextConnectionId(),
                siriusDeviceTableId,
                connection.Address,
                0,
                2,
                0xff,
                connection.FireZoneIndex != -1 ? connection.FireZoneIndex : 0xffff,
                0xff,
                connection.DeviceLabel ?? "",
            };
        }

        /// <summary>
        /// Like an input row but adds the type code from GetOutputBolidType and the shared zone
        /// arrays; the zone index maps -1 to 0xffff and a null label becomes an empty string.
        /// </summary>
        private object[] GetOutputConnectionRow(OpsSlotSocketConnection connection, int siriusDeviceTableId)
        {
            return new object[]
            {
                GetNextConnectionId(),
                siriusDeviceTableId,
                connection.Address,
                0,
                GetOutputBolidType(connection),
                connection.FireZoneIndex != -1 ? connection.FireZoneIndex : 0xffff,
                0xff,
                0xff,
                0,
                0,
                0,
                _outputRelatedZones,
                _outputRelatedZoneGroups,
                0xffff,
                0,
                connection.DeviceLabel ?? ""
            };
        }

        /// <summary>
        /// Maps each device function to the numeric type written into output rows; any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private int GetOutputBolidType(OpsSlotSocketConnection connection)
        {
            switch (connection.DeviceType)
            {
                case FireSchemaDeviceFunction.Sensor:
                    return 2;
                case FireSchemaDeviceFunction.SoundNotification:
                    return 4;
                case FireSchemaDeviceFunction.VoiceNotification:
                    return 3;
                case FireSchemaDeviceFunction.ControlAddressDevice:
                    return 1;
                case FireSchemaDeviceFunction.ControlRelayDevice:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sensors and addressable control devices are inputs; sound and voice notifiers and relay
        /// control devices are outputs; any other value throws.
        /// </summary>
        private bool IsInputConnection(OpsSlotSocketConnection connection)
        {
            switch (connection.DeviceType)
            {
                case FireSchemaDeviceFunction.Sensor:
                    return true;
                case FireSchemaDeviceFunction.SoundNotification:
                    return false;
                case FireSchemaDeviceFunction.VoiceNotification:
                    return false;
                case FireSchemaDeviceFunction.ControlAddressDevice:
                    return true;
                case FireSchemaDeviceFunction.ControlRelayDevice:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void CreateController(OpsSchemaController opsController)
        {
            // Writes DbName into column 6 of the first template controller row, so the template
            // needs at least one controller row.
            _schema.controller.rows[0][6] = opsController.DbName;
        }

        private void CreateZone(OpsSchemaElement controller, IReadOnlyList<OpsSchemaFireZone> zones)
        {
            var rows = new List<object[]>(_schema.zone.rows);
            foreach (var zone in zones)
            {
                rows.Add(GetZoneRow(controller, zone));
            }

            _schema.zone.rows = rows.ToArray();
        }

        private object[] GetZoneRow(OpsSchemaElement controller, OpsSchemaFireZone zone)
        {
            // The zone's SchemaId fills both the first column and the relate_zone_mask column; the
            // controller's SchemaId ties the zone to it.
            return new object[]
            {
                zone.SchemaId,
                controller.SchemaId, false,
                zone.SchemaId, //relate_zone_mask
                0, 0, false,
                false,
                zone.Name
            };
        }

        private int GetNextConnectionId()
        {
            int result = _inputOutputConnectionId;
            _inputOutputConnectionId++;
            return result;
        }

        private void CreateSlaveControllers(OpsSchemaController controller)
        {
            // Only the first interface slot is read; without interface slots no slave devices are
            // added.
            var ifMaster = controller.InterfaceSlots.FirstOrDefault();
            if (ifMaster == null)
            {
                return;
            }

            CreateSlaveControllers(ifMaster.SlaveSchemaControllers);
        }

        private void CreateSlaveControllers(IReadOnlyList<OpsSchemaController> interfaceSlotSlaveSchemaControllers)
        {
            var devices = new List<object[]>(_schema.device.rows);
            foreach (var slaveController in interfaceSlotSlaveSchemaControllers)
            {
                // Names without a known Bolid id yield -1 and are skipped entirely: no device row
                // and no connections.
                var boildId = BolidControllerNameIdDictionary.GetIdByName(slaveController.DbName);
                if (boildId == -1)
                {
                    continue;
                }

                devices.Add(GetSlaveDeviceRow(slaveController, boildId));
                // The two checks are independent, so a controller in both groups gets both kinds
                // of connection rows, input/output ones first.
                if (BolidControllerNameIdDictionary.IsInputOutputSchemeController(slaveController.DbName))
                {
                    CreateInputOutputSlaveControllerConnections(slaveController);
                }

                if (BolidControllerNameIdDictionary.IsAddressSchemeController(slaveController.DbName))
                {
                    CreateAddressConnectionsForSlaveController(slaveController);
                }
            }

            // Device rows are written back after the loop; the connection helpers inside it write
            // their own tables immediately.
            _schema.device.rows = devices.ToArray();
        }

        private object[] GetSlaveDeviceRow(OpsSchemaController slaveController, int bolidControllerId)
        {
            // The slave index fills the first and fourth columns, the Bolid controller id the
            // sixth, and the label joins DbName with Label in parentheses.
            return new object[]
            {
                GetSlaveDeviceIndex(slaveController),
                0,
                false,
                GetSlaveDeviceIndex(slaveController),
                0,
                bolidControllerId,
                100,
                0xffff, //zone
                0,
                0,
                _outputRelatedZones,
                _outputRelatedZoneGroups,
                slaveController.DbName + " (" + slaveController.Label + ")"
            };
        }

        private int GetSlaveDeviceIndex(OpsSchemaElement deviceElement)
        {
            // Offsets SchemaId by 4, e.g. SchemaId 1 gives 5; device rows and their connection
            // rows both use it, so they refer to each other by this value.
            return deviceElement.SchemaId + 4;
        }

        private void CreateInputOutputSlaveControllerConnections(OpsSchemaController slaveSchemaController)
        {
            var inputs = new List<object[]>(_schema.input.rows);
            var outputs = new List<object[]>(_schema.output.rows);

            int deviceIndex = GetSlaveDeviceIndex(slaveSchemaController);

            var inputSlots = GetInputSlotsOfSlaveController(slaveSchemaController);
            // Slot numbers start at 1 and are counted separately: three input and two output slots
            // give inputs 1–3 and outputs 1–2.
            for (int i = 1; i <= inputSlots.Count; i++)
            {
                var slot = inputSlots[i - 1];
                inputs.Add(GetSlaveSlotInputConnectionRow(deviceIndex, i, slot));
            }

            var outputSlots = GetOutputSlotsOfSlaveController(slaveSchemaController);
            for (int i = 1; i <= outputSlots.Count; i++)
            {
                var slot = outputSlots[i - 1];
                outputs.Add(GetSlaveSlotOutputConnectionRow(deviceIndex, i, slot));
            }

            _schema.input.rows = inputs.ToArray();
            _schema.output.rows = outputs.ToArray();
        }

        private object[] GetSlaveSlotInputConnectionRow(int deviceIndex, int slotNumber, OpsSchemaSlotSocket slot)
        {
            // The zone comes from the slot's first connected device, with -1 replaced by 0xffff;
            // the label joins the slot number with TitleInDevice.
            return new object[]
            {
                GetNextConnectionId(),
                deviceIndex,
                slotNumber,
                0,
                2,
                0xff,
                slot.SlotZoneByFirstConnectionDevice != -1 ? slot.SlotZoneByFirstConnectionDevice : 0xffff,
                0xff,
                $"Вход {slotNumber} ({slot.TitleInDevice})",
            };
        }

        private object[] GetSlaveSlotOutputConnectionRow(int deviceIndex, int slotNumber, OpsSchemaSlotSocket slot)
        {
            // Unlike the bus-slot output row, the zone column is always 0xffff and the type column
            // holds 0, while the shared zone arrays are still included.
            return new object[]
            {
                GetNextConnectionId(),
                deviceIndex,
                slotNumber, 0,
                0,
                0xffff,
                0xff,
                0xff,
                0,
                0,
                0,
                _outputRelatedZones,
                _outputRelatedZoneGroups,
                0xffff,
                0,
                $"Выход {slotNumber} ({slot.TitleInDevice})",
            };
        }

        private IReadOnlyList<OpsSchemaSlotSocket> GetInputSlotsOfSlaveController(OpsSchemaController interfaceSlotSlaveSchemaController)
        {
            return interfaceSlotSlaveSchemaController.Slots.Where(IsInputSlaveSocket).ToList();
        }

        private IReadOnlyList<OpsSchemaSlotSocket> GetOutputSlotsOfSlaveController(OpsSchemaController interfaceSlotSlaveSchemaController)
        {
            return interfaceSlotSlaveSchemaController.Slots.Where(IsOutputSlaveSocket).ToList();
        }

        /// <summary>
        /// Rejects non-input, power and bus slots and slots serving access control without being
        /// fire slots; bus slots are read only by CreateAddressConnectionsForSlaveController.
        /// </summary>
        private bool IsInputSlaveSocket(OpsSchemaSlotSocket slot)
        {
            if (!slot.IsInput)
            {
                return false;
            }

            if (slot.IsAccessControlSlot && !slot.IsFireSlot)
            {
                return false;
            }

            if (slot.SlotType == OpsSchemaSlotSocketType.Power)
            {
                return false;
            }

            if (slot.SlotType == OpsSchemaSlotSocketType.Bus)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirror of IsInputSlaveSocket for non-input slots; every check only returns false, so
        /// their order does not change the result.
        /// </summary>
        private bool IsOutputSlaveSocket(OpsSchemaSlotSocket slot)
        {
            if (slot.IsInput)
            {
                return false;
            }

            if (slot.SlotType == OpsSchemaSlotSocketType.Power)
            {
                return false;
            }

            if (slot.SlotType == OpsSchemaSlotSocketType.Bus)
            {
                return false;
            }

            if (slot.IsAccessControlSlot && !slot.IsFireSlot)
            {
                return false;
            }

            return true;
        }

        private void CreateAddressConnectionsForSlaveController(OpsSchemaController slaveController)
        {
            var inputs = new List<object[]>(_schema.input.rows);
            var outputs = new List<object[]>(_schema.output.rows);
            // Only bus slots flagged as fire slots are read; their connections reuse the bus-slot
            // row builders with the slave device index as table id.
            var slots = slaveController.Slots.Where(x => x.SlotType == OpsSchemaSlotSocketType.Bus && x.IsFireSlot).ToList();

            int deviceIndex = GetSlaveDeviceIndex(slaveController);
            foreach (var slot in slots)
            {
                inputs.AddRange(GetSlotInputConnections(slot, deviceIndex));
                outputs.AddRange(GetSlotOutputConnections(slot, deviceIndex));
            }

            _schema.input.rows = inputs.ToArray();
            _schema.output.rows = outputs.ToArray();
        }
    }
}
