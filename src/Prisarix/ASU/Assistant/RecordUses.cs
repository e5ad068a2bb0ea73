using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Catalog;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// What uses a catalog record of the project: the nodes, cabinets and devices that hold it,
/// and the catalog records that refer to it.
/// </summary>
internal static class RecordUses
{
    /// <summary>Descriptions of everything that uses a record.</summary>
    /// <param name="model">The model of the open project.</param>
    /// <param name="catalog">The current project in the catalog.</param>
    /// <param name="record">The record of the device or of the component of the project.</param>
    public static ImmutableArray<string> Of(AsuProjectModel model, ICatalog catalog, IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(catalog);
        Guard.ThrowIf.Argument.IsNull(record);

        var spatial = model.CatalogUses.Of(record);
        var project = catalog.Project;

        // Uses from the spatial model come first, then catalog complexes, then catalog records
        // whose connections refer to the record.
        return
        [
            ..spatial.Nodes.Select(node => $"node {node.InstanceName}"),
            ..spatial.Cabinets.Select(cabinet => $"cabinet {cabinet.Position}"),
            ..spatial.Devices.Select(device => $"device {CabinetDeviceAddresses.Of(device)}"),
            ..Holding(project, CatalogTable.Complexes, holder => holder is Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplate set
                && set.Units.Any(unit => unit.CatalogDevice.IsSameRecord(record))),
            ..CatalogTable.All.Where(table => table.HasConnections).SelectMany(table => Holding(
                project,
                table,
                holder => holder.Connections().Any(connection => connection.DbSlotSocket.IsSameRecord(record)))),
        ];
    }

    private static IEnumerable<string> Holding(ICatalogBase project, CatalogTable table, Func<IDbObject, bool> holds) =>
        project.Search(table, CatalogQuery.Any)
            .Where(entry => holds(entry.Record))
            .Select(entry => CatalogRecords.Describe(new CatalogRecord(project, table, entry)));
}
