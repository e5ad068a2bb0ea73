/*
 * Wraps an immutable array of TableView entries in a single record.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record ListTablesView(ImmutableArray<TableView> Tables);
}
