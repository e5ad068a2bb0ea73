/*
 * Immutable catalog search result holding matched item views, a More flag and text notes.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record FindCatalogResult(
    ImmutableArray<CatalogItemView> Items,
    bool More,
    ImmutableArray<string> Notes);
