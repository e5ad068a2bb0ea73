/*
 * Copies electrical, addressing and link settings from a database link record onto a slot socket,
 * then flags the socket as filled from the database.
 */
using System.Linq;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Module
{

    /// <summary>
    ///     Extension методы для работы с обьектами SlotSocket
    /// </summary>
    public static class SlotSocketExtension
    {

        public static void SetSlotSocketParameters(this IOpsSlotSocket slotSocket, DbOpsLink? dbSlotSocket)
        {
            // A null record returns at once, leaving every property and the HasSettedValueFromDb
            // flag unchanged.
            if (dbSlotSocket == null)
            {
                return;
            }

            slotSocket.Voltage = dbSlotSocket.Voltage;
            slotSocket.Current = dbSlotSocket.Current;
            slotSocket.AddressType = dbSlotSocket.AddressType;
            slotSocket.BusSlotType = dbSlotSocket.BusSlotType;
            // The device type list is replaced by a new list of the DbIds of the record's device
            // types, not merged with the old list.
            slotSocket.DeviceTypeDbIds = dbSlotSocket.GetDeviceTypes().Select(t => t.DbId).ToList();
            slotSocket.ThroughAddressing = dbSlotSocket.ThroughAddressing;
            slotSocket.AddressCount = dbSlotSocket.AddressCount;
            slotSocket.RangeAnnEnd = dbSlotSocket.RangeAnnEnd;
            slotSocket.RangeAnnStart = dbSlotSocket.RangeAnnStart;
            slotSocket.RangeAddressDevEnd = dbSlotSocket.RangeAddressDevEnd;
            slotSocket.RangeAddressDevStart = dbSlotSocket.RangeAddressDevStart;
            slotSocket.LinkType = dbSlotSocket.LinkType;
            slotSocket.ElLinkType = dbSlotSocket.ElLinkType;
            slotSocket.DbName = dbSlotSocket.DbName;
            slotSocket.ConnectionType = dbSlotSocket.ConnectionType;
            slotSocket.BusPurposeEnum = dbSlotSocket.BusPurposeEnum;

            // Set only after every property is copied, so an exception during a copy leaves the
            // flag unset.
            slotSocket.HasSettedValueFromDb = true;
        }

    }
}
