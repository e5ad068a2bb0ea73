using System;
using System.Collections.Generic;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS;

/// <summary>
/// считает, что откл клемма, больше чем рабочие..
/// слот больше, чем слейв. в одинаковой части - по индексу..
/// </summary>
public class SlotSocketComparerDescending : IComparer<IOpsSlotSocket>
{
    /// <summary>
    /// Descending: higher LinkTypeOrder sorts first, so BrokenCord (4), then Slave/ByServiceCord
    /// (3), Slot (2), BrokenSlave (0).
    /// </summary>
    public int Compare(IOpsSlotSocket x, IOpsSlotSocket y)
    {
        return CompareSlotSockets(x, y);
    }

    /// <summary>
    /// Unknown link or address types throw ArgumentOutOfRangeException. Returning 0 for equal
    /// non-slot types relies on a stable sort to keep input order.
    /// </summary>
    public static int CompareSlotSockets(IOpsSlotSocket x, IOpsSlotSocket y)
    {
        int xTypeOrder = LinkTypeOrder(x.LinkType);
        int yTypeOrder = LinkTypeOrder(y.LinkType);

        // Если типы связи у клемм не равны, сортируем по ним
        if (xTypeOrder != yTypeOrder)
        {
            return yTypeOrder.CompareTo(xTypeOrder);
        }

        // Если типы связи одинаковы и одной из клемм является Slot, сравниваем типы адресов.
        if (x.LinkType == OpsLinkTypeEnum.Slot)
        {
            // Between two slots, Input comes before ByProductionTrain, then Output, then Other.
            return AddressTypeOrder(y.AddressType).CompareTo(AddressTypeOrder(x.AddressType));
        }

        // Если типы связи одинаковы и они не *.. возвращаем 0, остается исходный порядок
        return 0;
    }


    private static int LinkTypeOrder(OpsLinkTypeEnum linkType)
    {
        return linkType switch
        {
            OpsLinkTypeEnum.Slot => 2,
            OpsLinkTypeEnum.Slave or OpsLinkTypeEnum.ByServiceCord => 3,
            OpsLinkTypeEnum.BrokenSlave => 0,
            OpsLinkTypeEnum.BrokenCord => 4,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private static int AddressTypeOrder(OpsAddressTypeEnum addressType)
    {
        return addressType switch
        {
            OpsAddressTypeEnum.Input => 3, // Наибольший приоритет
            OpsAddressTypeEnum.ByProductionTrain => 2, // Средний приоритет
            OpsAddressTypeEnum.Output => 1, // Низкий приоритет
            OpsAddressTypeEnum.Other => 0, // Наименьший приоритет
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
