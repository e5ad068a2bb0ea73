/*
 * A controller socket with its type flags, address capacity and the device connections wired to
 * it.
 */
namespace Prisarix.OPS.FireSchema.Model
{
    using System.Collections.Generic;
    using System.Linq;

    public sealed class OpsSchemaSlotSocket : OpsSchemaElement
    {
        public string Name { get; set; }

        public int TrainId { get; set; }

        public string TitleInDevice { get; set; }

        public bool IsInput { get; set; }

        public bool IsFireSlot { get; set; }

        public bool IsAddressSlot { get; set; }

        public bool IsAccessControlSlot { get; set; }

        public OpsSchemaSlotSocketType SlotType { get; set; }

        public int AddressCount { get; set; }

        /// <summary>
        /// For a fire slot, returns the zone of the first connection whose zone is known: indexes
        /// -1, -1, 3, 5 give 3. Non-fire slots, and slots with no such connection, give -1.
        /// </summary>
        public int SlotZoneByFirstConnectionDevice
        {
            get
            {
                if (!IsFireSlot)
                {
                    return -1;
                }

                return Connections.FirstOrDefault(x => x.FireZoneIndex != -1)?.FireZoneIndex ?? -1;
            }
        }

        public List<OpsSlotSocketConnection> Connections { get; } = new List<OpsSlotSocketConnection>();
    }
}
