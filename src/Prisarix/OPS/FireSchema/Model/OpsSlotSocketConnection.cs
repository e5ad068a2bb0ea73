/*
 * One device wired to a socket at a single address. Its room, fire zone name, zone index (-1 when
 * unknown) and function are copied when the connection is created.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using Db.Enums;
    using Interfaces.OpsDeviceShells;
    using Interfaces.OpsDeviceShells.FireAlarm;

    public sealed class OpsSlotSocketConnection : OpsSchemaElement
    {
        public string DeviceName { get; set; }

        public string DeviceLabel { get; set; }

        public FireSchemaDeviceFunction DeviceType { get; set; }

        public int Address { get; set; }

        public string Room { get; set; }

        public string FireZone { get; set; }

        public int FireZoneIndex { get; set; }
    }
}
