/*
 * Turns an ASU project model into embedded parts rows. For each system root it takes the nodes
 * under that root and walks each on-site field device in every node. Each device yields one record
 * that holds the device tag, built from the marking masks, node, field and channel, together with
 * the name of the part found for that device.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

public static class EmbeddedPartsList
{
    public static ImmutableArray<AsuEmbeddedPartsRecord> EmbeddedParts(this AsuProjectModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        // Rows follow the order of the roots, then of the nodes under each root, then of the
        // devices within each node.
        return [.. model.Systems.Roots.SelectMany(root => RowsOf(model, model.Nodes.NodesUnder(root)))];
    }
    private static IEnumerable<AsuEmbeddedPartsRecord> RowsOf(AsuProjectModel model, ImmutableArray<DbAsuNodeInstance> nodes)
    {
        var marking = model.Marking.Masks;
        foreach (var node in nodes)
        {
            foreach (var (field, channelId) in node.OnSiteFieldDevices())
            {
                // The part is looked up by node, by field and by the part kind derived from the
                // field's installation.
                var part = model.NodeParts.PartOf(node, field, field.Installation.PartKind());
                // When no part is found, the part type is an empty string and the row is still
                // emitted.
                yield return new AsuEmbeddedPartsRecord(DeviceConnection.DeviceTagOf(marking, node, field, channelId), part?.DbName ?? string.Empty);
            }
        }
    }
}
