/*
 * Presents one field-placed signal action, paired with the connection it belongs to, as an object
 * of the plan. The key comes from the action row. The tag and mark look come from the node's
 * instance name and the action label. Body and sign type come from the row's catalog object. It
 * lists no connections of its own, and a visitor receives the action row together with its
 * connection.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Только полевое действие — то что обходится и попадает на план. Действие ЗИП на месте монтажа нету.
/// </summary>
internal sealed class ActionDevicePlaceable : IAsuPlaceable, IPlaceable
{
    private readonly DbAsuSignalAction _row;
    private readonly DeviceConnection _signal;

    public ActionDevicePlaceable(HeldAction held, DeviceConnection signal, MarkingMasks masks)
    {
        Argument.IsNull(masks);

        _row = held.Row;
        _signal = signal;
        Key = AsuSpatialKeys.Of(held.Row);
        // A standalone node contributes no instance name, so the tag is built from the action
        // label with an empty node part.
        var node = signal.Node.IsStandalone ? string.Empty : signal.Node.InstanceName;
        Label = masks.DeviceTag(node, held.Action.Label);
        // For a standalone node the mark shows the whole tag; otherwise the action label and node
        // name are given to the mark separately.
        Look = signal.Node.IsStandalone
            ? new MarkLook(Label)
            : new MarkLook(held.Action.Label, node);
    }

    public SpatialKey Key { get; }
    public string Label { get; }
    public PlaceLook Look { get; }
    public PlaceBody Body => PlaceBodies.Device(_row.CatalogObject);
    /// <summary>
    /// Null when the action row has no catalog object.
    /// </summary>
    public int? SignType => _row.CatalogObject is { } device ? Kinds.StandaloneDeviceKind.SignType(device) : null;
    public ImmutableArray<DeviceConnection> Connections => ImmutableArray<DeviceConnection>.Empty;

    public T Accept<T>(IAsuPlaceableVisitor<T> visitor)
    {
        Argument.IsNull(visitor);
        return visitor.Action(_row, _signal);
    }
}
