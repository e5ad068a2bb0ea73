using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Link = Prisarix.OPS.Db.DbTables.DbOpsLinks.DbOpsLink;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The create_record tool (<see href="_docs/prompts/designer/tools/CREATE_RECORD.md">CREATE_RECORD</see>), which
/// adds a new row to one table of the project's database, with the field values and connection types the call gives.</summary>
public static class CreateRecordTool
{
    /// <summary>Adds one record and describes it.</summary>
    /// <exception cref="ToolFailure">The fields are missing, the project's database has the designation already, or a field is given a value the table does not take.</exception>
    public static DescribeResult Run(AssistantContext context, CreateRecordArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var catalog = context.Catalog;
        var table = CatalogTable.ForNew(ToolArgs.Required(args.Kind, "kind"));
        var fields = table.Fields(catalog);
        // A missing fields object is refused before any lookup of the project's database.
        var values = fields.Read(args.Fields ?? throw new ToolFailure("invalid_argument", "The argument 'fields' is missing"));
        var connections = ConnectionsOf(catalog, table, args.Connections ?? ImmutableArray<CreateRecordConnection>.Empty);

        var project = catalog.Project;
        // The project is searched for a record with the same designation before anything is added,
        // so a duplicate adds nothing.
        var taken = values.TwinIn(project, table);

        if (taken is not null)
        {
            throw new ToolFailure("refused",
                                  "The project's database has " + CatalogRecords.Describe(new(project, table, taken)) + " already: take it, or " +
                                  "give another designation");
        }

        // Each connection type is brought into the project once and added as many times as the call counts it.
        var types = ImmutableArray.ToImmutableArray(connections.SelectMany(connection => Enumerable.Repeat(connection.Record.Bring<Link>(), connection.Count)));

        var created = catalog.AddRecord(table, created =>
        {
            values.WriteTo(created);
            Connect(created, types);
        });
        // The record is looked up again in the project by its id, and what the project holds is
        // what gets described.
        var bound = project.Find(table, created.DbId)
                    ?? throw new InvalidOperationException("The project's database lost the new record " + created.DbName);

        return new CatalogRecord(project, table, bound).Describe(catalog);
    }

    /// <summary>Reads the rows of the connection types a new connection of the table carries, for the designations the call names.</summary>
    private static ImmutableArray<(CatalogRecord Record, int Count)> ConnectionsOf(ICatalog catalog, CatalogTable table, ImmutableArray<CreateRecordConnection> connections)
    {
        // An empty list is accepted for any table, even one that has no connections.
        if (connections.IsEmpty)
        {
            return ImmutableArray<(CatalogRecord, int)>.Empty;
        }
        if (!table.HasConnections)
        {
            throw new ToolFailure("invalid_argument", "A " + table.Kind + " has no connections");
        }

        var types = CatalogTable.OfKind("connection");

        // Each type can be a record of the project or a designation found in the catalog; the
        // count goes through the same check as the copy count.
        return ImmutableArray.ToImmutableArray(connections.Select(connection => (CatalogRecords.FindOrDesignated(catalog, ToolArgs.Required(connection.Type, "type"), types),
                                                                                 ToolArgs.Count(connection.Count))));
    }

    /// <summary>
    /// Adds the connection types to a new record that carries connections, numbers its connections again, and fails
    /// when the record does not end up with one connection per type.
    /// </summary>
    private static void Connect(IDbObject record, ImmutableArray<Link> types)
    {
        if (types.IsEmpty)
        {
            return;
        }
        if (record is not DbContactTrainProvider provider)
        {
            throw new InvalidOperationException(record.GetType().Name + " takes no connections");
        }

        foreach (var type in types)
        {
            provider.AddTrain(type);
        }

        // Renumbering comes after every type is added, so the numbers follow the final list.
        provider.RenumberLinks();

        // One connection is expected per added type, repeats included; any other count is treated
        // as a failure.
        if (record.Connections().Length != types.Length)
        {
            throw new InvalidOperationException("evviVel added no connections: the component of the fire alarm that adds them is not loaded");
        }
    }
}
