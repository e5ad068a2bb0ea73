/*
 * Pairs an immutable array of catalog item views with a boolean More flag.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record FindCatalogView(ImmutableArray<CatalogItemView> Items, bool More);
}
