using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiTools.Catalog;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiTools.Tools;

/// <summary>Reads a record of the database of a project, or the fields of its table</summary>
public static class DescribeTool
{
    /// <summary>
    /// The record by its ref, or the fields a new record of the asked table holds
    /// </summary>
    public static object Run(ProjectContext context, DescribeArgs args)
    {
        context.ThrowIfNull();
        args.ThrowIfNull();
        // Exactly one of ref and table must be given; the reply then describes a record or the
        // fields of a table.
        return ToolArgs.ExactlyOne<object>(
        [
            ("ref", args.Ref, reference =>
                DatabaseRecord.Find(context, reference).Describe(context.Catalog)),
            ("table", args.Table, name =>
                FieldsOf(context, DatabaseTables.Named(context.Database, name))),
        ]);
    }

    private static TableFieldsView FieldsOf(ProjectContext context, DatabaseTable table) =>
        new(
            table.Name,
            table.Title,
            table.Fields(context.Catalog).OfNewRecord());
}
