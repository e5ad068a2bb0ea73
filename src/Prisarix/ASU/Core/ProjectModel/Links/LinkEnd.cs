/*
 * Builds link ends from the first or second side of a database link, each end being a device key
 * plus a slot id.
 */
using Prisarix.ObjectLib.ASU.Db.Project;
using ArgumentGuard = Prisarix.Common.Guard.ThrowIf.Argument;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>Оконечность связи: прибор и его разъём.</summary>
public readonly record struct LinkEnd(NetworkKey Device, int SlotId)
{
    /// <summary>Оконечность первого конца связи.</summary>
    public static LinkEnd FirstOf(DbAsuDeviceLink link)
    {
        ArgumentGuard.IsNull(link);
        return new LinkEnd(KeyOf(link.FirstDevice, link.FirstNode, link.FirstUnitId), link.FirstSlotId);
    }

    /// <summary>Оконечность второго конца связи.</summary>
    public static LinkEnd SecondOf(DbAsuDeviceLink link)
    {
        ArgumentGuard.IsNull(link);
        return new LinkEnd(KeyOf(link.SecondDevice, link.SecondNode, link.SecondUnitId), link.SecondSlotId);
    }

    /// <summary>
    /// With no cabinet device, the key is built from zero, the node's DbId (zero when the node is
    /// also null) and the unit id; otherwise NetworkKey.Of derives it from the device.
    /// </summary>
    private static NetworkKey KeyOf(
        DbAsuCabinetDevice? device,
        DbAsuNodeInstance? node,
        int unitId) => device is null
        ? new NetworkKey(0, node?.DbId ?? 0, unitId)
        : NetworkKey.Of(device);
}
