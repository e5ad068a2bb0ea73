/*
 * Describes the fields of catalog records in two ways: for an existing record found by ref in any
 * catalog table, or for a kind of record not yet created. ToolArgs.ExactlyOne picks the path from
 * which of ref and kind is given. For a kind, the result carries only the table's kind and the
 * fields a new record takes, and every other part is null or empty.
 */
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Shows the fields of any kind of catalog record: what edit_record changes of the chosen
/// values and what create_record takes to start one.
/// </summary>
public static class DescribeTool
{
    public static DescribeResult Run(AssistantContext context, DescribeArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var catalog = context.Catalog;

        // Each tuple pairs an argument name and its value with the function run on it, and only
        // the one for the argument given runs.
        return ToolArgs.ExactlyOne<DescribeResult>(
            ("ref", args.Ref, reference => CatalogRecords.Find(
                    catalog, reference, CatalogTable.All)
                .Describe(catalog)),
            ("kind", args.Kind, kind => OfKind(catalog, kind)));
    }

    private static DescribeResult OfKind(ICatalog catalog, string kind)
    {
        // The kind text is resolved through CatalogTable.ForNew, and its fields are then narrowed
        // to those of a new record by OfNewRecord.
        var table = CatalogTable.ForNew(kind);

        return new DescribeResult(
            null,
            table.Kind,
            null,
            string.Empty,
            string.Empty,
            null,
            System.Collections.Immutable.ImmutableArray<PortView>.Empty,
            null,
            System.Collections.Immutable.ImmutableArray<UnitView>.Empty,
            System.Collections.Immutable.ImmutableArray<ComplexSignalView>.Empty,
            table.Fields(catalog).OfNewRecord());
    }
}
