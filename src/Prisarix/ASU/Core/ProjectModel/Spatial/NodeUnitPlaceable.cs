using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>Адресуемое устройство — одна единица экземпляра узла: одна точка на плане. Ключ строится
/// по экземпляру и устройству (<see cref="AsuSpatialKeys.Of"/>). Тело — <see cref="PlaceBodies.Device"/>.</summary>
internal sealed class NodeUnitPlaceable : IAsuPlaceable
{
    /// <summary>
    /// Only the node and unit are kept; the label and look are fixed at construction, while the
    /// body, sign type and connections are read again on each access.
    /// </summary>
    private readonly DbAsuNodeInstance _node;
    private readonly DbAsuNodeTemplateUnit _unit;

    /// <param name="node">Экземпляр узла, владелец устройства <paramref name="unit"/>.</param>
    /// <param name="unit">Адресуемое устройство.</param>
    /// <param name="unitIndex">Порядковый номер устройства внутри экземпляра.</param>
    /// <param name="masks">Маски устройства-носителя — для обозначения <see cref="DeviceConnection.DeviceTagOf"/>.</param>
    public NodeUnitPlaceable(
        DbAsuNodeInstance node,
        DbAsuNodeTemplateUnit unit,
        int unitIndex,
        MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        Guard.ThrowIf.Argument.IsNull(masks);

        _node = node;
        _unit = unit;

        Key = AsuSpatialKeys.Of(node, unit);
        // Метка — обозначение устройства-носителя; в виде метки рядом с позицией выводится имя экземпляра.
        Label = DeviceConnection.DeviceTagOf(masks, node, unit, unitIndex);
        // The position comes from the unit at this index, so two units of one template get
        // distinct marks while sharing the instance name.
        Look = new MarkLook(unit.PositionOrPlace(unitIndex), node.InstanceName);
    }

    /// <inheritdoc />
    public SpatialKey Key { get; }

    /// <inheritdoc />
    public string Label { get; }

    /// <inheritdoc />
    public PlaceLook Look { get; }

    /// <inheritdoc />
    public PlaceBody Body => PlaceBodies.Device(_node.DeviceOf(_unit));

    /// <inheritdoc />
    public int? SignType
    {
        get
        {
            // A unit with no device row gives no sign type instead of throwing; the body falls
            // back to a default box in the same case.
            IDbObject? device = _node.DeviceOf(_unit);
            return device is null ? null : Kinds.StandaloneDeviceKind.SignType(device);
        }
    }

    /// <inheritdoc />
    public ImmutableArray<DeviceConnection> Connections =>
        NodeConnections.Connections(_node)
            .Where(connection => connection.Unit == _unit)
            .ToImmutableArray();

    /// <inheritdoc />
    public T Accept<T>(IAsuPlaceableVisitor<T> visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        // The visitor gets the node and unit, not this wrapper, so visitors see the same pair the
        // key was built from.
        return visitor.Device(_node, _unit);
    }
}
