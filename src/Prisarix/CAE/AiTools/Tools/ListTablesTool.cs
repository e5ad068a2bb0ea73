/*
 * Lists database tables whose folded name and title contain every search word, with each table's
 * row count.
 */
using System;
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiTools.Catalog;
using Prisarix.CAE.AiTools.Contract;

namespace Prisarix.CAE.AiTools.Tools;

public static class ListTablesTool
{
    public static ListTablesView Run(ProjectContext context, ListTablesArgs args)
    {
        ArgumentNullException.ThrowIfNull(context);
        ArgumentNullException.ThrowIfNull(args);

        var words = CatalogText.Words(args.Words);

        var tablesBuilder = ImmutableArray.CreateBuilder<TableView>();

        foreach (var table in DatabaseTables.Of(context.Database))
        {
            // Name and title are folded together, so each word may match either part.
            string header = CatalogText.Fold($"{table.Name} {table.Title}");
            if (!CatalogText.HasAll(header, words))
            {
                continue;
            }

            var typedSource = context.Database.GetDataTypedSource(table.Type);
            // A table with no typed source reports zero rows rather than failing.
            int count = typedSource?.DataObjects.Count ?? 0;

            tablesBuilder.Add(new TableView(table.Name, table.Title, table.Category, count));
        }

        return new ListTablesView(tablesBuilder.ToImmutable());
    }
}
