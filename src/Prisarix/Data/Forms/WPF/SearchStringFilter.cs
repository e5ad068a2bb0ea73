/*
 * Tree filter that hides items not matching a parsed search string. Data objects are checked by a
 * DatabaseSearchQueryVerifier, a typed source stays visible if any of its data objects matches,
 * and every other item is always visible. An empty search shows everything. Results are cached per
 * object and per table until Reset clears the caches.
 */
namespace Prisarix.Data.Forms.WPF;

using Prisarix.Platform.SearchToolkit;
using Prisarix.Studio.Tree;
using Prisarix.Utils.StringParsers;

using System.Collections.Generic;

using System.Linq;

internal sealed class SearchStringFilter : PredicateFilterBase<IItem>
{
  private readonly DatabaseSearchQueryVerifier _searchVerifier;

  private readonly Dictionary<IDataObject, bool> _resultCache = [];

  private readonly Dictionary<IDataTypedSource, bool> _resultTablesCache = [];

  public SearchStringFilter(string searchString) : base(false, null)
  {
    var parser = new SearchRequestParser();
    _searchVerifier = new(new SearchQuery(parser.Parse(searchString)));
    // Predicate has only a getter, so it is bound here once the verifier exists.
    Predicate = IsItemVisible;
  }

  protected override System.Predicate<IItem> Predicate { get; }

  public override void Reset()
  {
    _resultCache.Clear();
    _resultTablesCache.Clear();
  }

  private bool IsItemVisible(IItem item)
  {
    if (_searchVerifier.IsEmptySearch())
      return true;

    return item switch
    {
      IDataTypedSource dataTypedSource => IsDataTypedSourceVisible(dataTypedSource),
      IDataObject dataObject => IsDataObjectVisible(dataObject),
      _ => true,
    };
  }

  private bool IsDataTypedSourceVisible(IDataTypedSource typedSource)
  {
    if (!_resultTablesCache.TryGetValue(typedSource, out var visible))
    {
      // Any stops at the first match, and each object it checks is also cached in _resultCache
      // through IsDataObjectVisible.
      visible = typedSource.DataObjects.Any(IsDataObjectVisible);
      _resultTablesCache.Add(typedSource, visible);
    }

    return visible;
  }

  private bool IsDataObjectVisible(IDataObject dataObject)
  {
    if (!_resultCache.TryGetValue(dataObject, out var visible))
    {
      visible = _searchVerifier.Verify(dataObject);
      _resultCache.Add(dataObject, visible);
    }

    return visible;
  }
}
