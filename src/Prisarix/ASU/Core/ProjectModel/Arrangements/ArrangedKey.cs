using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Ключ, позволяющий сопоставить размещённое устройство со строкой
/// размещения в шкафу.
/// </summary>
/// <param name="DeviceId">У устройства — его ключ в проекте, у узла — ноль.</param>
/// <param name="NodeId">У экземпляра узла — его ключ в проекте, у устройства — ноль.</param>
/// <param name="UnitId">Блок шаблона узла или ноль у устройства.</param>
public readonly record struct ArrangedKey(
    int DeviceId,
    int NodeId,
    int UnitId)
{
    /// <summary>
    /// Ключ устройства из проекта.
    /// </summary>
    public static ArrangedKey Of(DbAsuCabinetDevice device)
    {
        ThrowIf.Argument.IsNull(device);

        // Node and unit stay zero so a device key never equals a node-unit key, which always
        // carries a node id.
        return new(device.DbId, 0, 0);
    }

    /// <summary>
    /// Ключ блока экземпляра узла.
    /// </summary>
    public static ArrangedKey Of(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        ThrowIf.Argument.IsNull(node);
        ThrowIf.Argument.IsNull(unit);

        return new(0, node.DbId, unit.UnitId);
    }

    /// <summary>
    /// Ключ строки размещения в шкафу.
    /// </summary>
    public static ArrangedKey Of(DbAsuCabinetPlacement row)
    {
        ThrowIf.Argument.IsNull(row);

        // A row with a device is keyed exactly like that device, so both sides match; otherwise a
        // missing node gives zero in NodeId.
        return row.Device is { } device
            ? Of(device)
            : new(0, row.Node?.DbId ?? 0, row.UnitId);
    }
}
