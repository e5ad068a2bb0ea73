using System;
using System.Collections.Generic;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// Addressing rules of the alarm-system connections: which connections count addresses, how many
/// addresses a device takes, how many a line offers and which numbers a device may get.
/// </summary>
public static class OpsLinkRules
{
    /// <summary>
    /// True for a connection whose devices take addresses on the line, so the line's address count
    /// limits how many devices it serves; threshold, output, input and unaddressed connections do not.
    /// </summary>
    public static bool CountsAddresses(OpsAddressTypeEnum addressType)
    {
        switch (addressType)
        {
            case OpsAddressTypeEnum.AA:
            case OpsAddressTypeEnum.Address:
            case OpsAddressTypeEnum.Address10Bit:
            case OpsAddressTypeEnum.AddressAmplifier:
            case OpsAddressTypeEnum.AddressAndAddressableDevices:
            case OpsAddressTypeEnum.AddressSensor:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The last number the numbering may give on the line: its address count on an addressing
    /// connection; other connections number their devices without a limit.
    /// </summary>
    public static int LastAddress(OpsLinkTypeEnum linkType, OpsAddressTypeEnum addressType, bool throughAddressing, int addressCount)
    {
        if (!CountsAddresses(addressType) || addressCount <= 0)
        {
            return int.MaxValue;
        }

        return addressCount;
    }

    /// <summary>
    /// The smallest number not below <paramref name="requested"/> that is not forbidden.
    /// </summary>
    public static int ClosestAllowed(int requested, ICollection<int> forbidden)
    {
        var number = requested;
        while (forbidden != null && forbidden.Contains(number))
        {
            number++;
        }

        return number;
    }

    /// <summary>
    /// <paramref name="length"/> numbers from <paramref name="start"/> on, the forbidden ones
    /// skipped, so the block may have gaps.
    /// </summary>
    public static IEnumerable<int> AddressRange(int start, int length, ICollection<int> forbidden)
    {
        var number = start;
        for (var i = 0; i < length; i++)
        {
            number = ClosestAllowed(number, forbidden);
            yield return number;
            number++;
        }
    }

    /// <summary>
    /// Addresses the device of the record takes: the block of a multiple-address device, none for
    /// a device that has no address, one otherwise (also for a device without a record).
    /// </summary>
    public static int AddressesOf(DbOpsDevice db)
    {
        if (db is IMultipleAddressDevice multipleAddressDevice)
        {
            return multipleAddressDevice.UsedAddressCount;
        }

        if (db is IAddressDevice { AddressType: OpsAddressAnnunciatorTypeEnum.None })
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Addresses the line offers to devices: its address count less the reserve, given in percent of
    /// the address count, and less the forbidden addresses; never below zero.
    /// </summary>
    public static int AddressCapacity(int addressCount, double reservePercent, int forbiddenCount)
    {
        var free = (int)Math.Floor(addressCount * (100.0 - reservePercent) / 100.0) - forbiddenCount;
        return Math.Max(free, 0);
    }

    /// <summary>
    /// True when a connection of the other device can be joined to this one: both of the same
    /// connection type and, where both name their connection record, of the same record.
    /// </summary>
    public static bool Takes(OpsLinkTypeEnum linkType, int dbId, OpsLinkTypeEnum otherLinkType, int otherDbId)
    {
        if (linkType != otherLinkType)
        {
            return false;
        }

        return dbId <= 0 || otherDbId <= 0 || dbId == otherDbId;
    }
}
