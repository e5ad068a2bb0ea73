/*
 * Searches each catalog base in turn for records of one named table that match the given text and
 * manufacturer. Each match becomes a view with a reference built from base, table and id. It stops
 * at the requested count and flags whether more matches remained.
 */
using System;
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiTools.Catalog;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Data;

namespace Prisarix.CAE.AiTools.Tools;

public static class FindCatalogTool
{
    public static FindCatalogView Run(ProjectContext context, FindCatalogArgs args)
    {
        ArgumentNullException.ThrowIfNull(context);
        ArgumentNullException.ThrowIfNull(args);
        int count = ToolArgs.Count(args.Count);

        var table = DatabaseTables.Named(context.Database, ToolArgs.Filled(args.Table, "table"));
        var query = CatalogQuery.Of(args.Text, args.Manufacturer);
        var text = DatabaseRecordText.Of(context.Catalog, table);

        var recordsBuilder = ImmutableArray.CreateBuilder<CatalogItemView>(count);

        foreach (var catalogBase in context.Catalog.Bases)
        {
            foreach (var entry in catalogBase.Search(table, query))
            {
                // The check runs before adding, so the flag is true only when a further match
                // exists. With count 2 and three matches, the third returns true; exactly two
                // return false.
                if (recordsBuilder.Count == count)
                {
                    // MoveToImmutable needs Count to equal the capacity, and here both equal
                    // count.
                    return new FindCatalogView(recordsBuilder.MoveToImmutable(), true);
                }

                var record = entry.Record;
                recordsBuilder.Add(new CatalogItemView(
                    new CatalogRef(catalogBase.Name, table.Name, entry.Id).ToString(),
                    DatabaseRecordText.Designation(record),
                    text.Naming(record),
                    text.Manufacturer(catalogBase, record)));
            }
        }

        // Fewer than count matches may exist here, so ToImmutable is used instead.
        return new FindCatalogView(recordsBuilder.ToImmutable(), false);
    }
}
