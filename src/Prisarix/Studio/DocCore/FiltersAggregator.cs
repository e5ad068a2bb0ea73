/*
 * Combines filters so an object is used only if every filter accepts it. Evaluation stops at the
 * first rejection, and an empty set of filters accepts everything.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.DocCore
{
  public sealed class FiltersAggregator : IDocumentObjectsFilter
  {
    private readonly IEnumerable<IDocumentObjectsFilter> _filters;

    public FiltersAggregator(IEnumerable<IDocumentObjectsFilter> filters)
    {
      Guard.ThrowIf.Argument.IsNull(filters, nameof(filters));
      _filters = filters;
    }

    public bool UseObjectInDocument(object obj)
    {
      return _filters.All(f => f.UseObjectInDocument(obj));
    }
  }
}
