/*
 * Presents a node instance with its own single unit as one plan point. The key and the visitor
 * call both use the instance's own unit. The label and mark are the instance name. The body and
 * sign type come from the device resolved for that unit, and connections are all of the node's
 * connections, unfiltered.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>Самостоятельное устройство — экземпляр узла со своим единственным устройством; ключ строится
/// по экземпляру и его устройству, метка — имя экземпляра, тело — <see cref="PlaceBodies.Device"/>.</summary>
internal sealed class StandaloneDevicePlaceable : IAsuPlaceable
{
    private readonly DbAsuNodeInstance _node;

    /// <param name="node">Самостоятельный экземпляр узла.</param>
    public StandaloneDevicePlaceable(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        _node = node;
        // The node is expected to have its own unit set; the key pairs the instance with that
        // unit.
        Key = AsuSpatialKeys.Of(node, node.OwnUnit!);
        Label = node.InstanceName;
        // The mark shows only the instance name, with no position text.
        Look = new MarkLook(Label);
    }

    /// <inheritdoc />
    public SpatialKey Key { get; }

    /// <inheritdoc />
    public string Label { get; }

    /// <inheritdoc />
    public PlaceLook Look { get; }

    /// <inheritdoc />
    public PlaceBody Body => PlaceBodies.Device(_node.DeviceOf(_node.OwnUnit!));

    /// <inheritdoc />
    public int? SignType
    {
        get
        {
            IDbObject? device = _node.DeviceOf(_node.OwnUnit!);
            // With no resolved device there is no sign type.
            return device is null ? null : Kinds.StandaloneDeviceKind.SignType(device);
        }
    }

    /// <inheritdoc />
    public ImmutableArray<DeviceConnection> Connections => NodeConnections.Connections(_node);

    /// <inheritdoc />
    public T Accept<T>(IAsuPlaceableVisitor<T> visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        // Visitors receive the own unit, the same way they receive a per-unit device.
        return visitor.Device(_node, _node.OwnUnit!);
    }
}
