/*
 * Matches a record's fields against a query with AND semantics: every word must hit at least one
 * field, and an empty query accepts anything.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.Platform.SearchToolkit
{
  [PublicAPI]
  public sealed class SearchQueryVerifier
  {
    private readonly SearchQuery _searchQuery;

    public SearchQueryVerifier(SearchQuery searchQuery)
    {
      Guard.ThrowIf.Argument.IsNull(searchQuery, nameof(searchQuery));
      _searchQuery = searchQuery;
    }

    public bool IsEmptySearch()
    {
      return _searchQuery.IsEmpty();
    }

    /// <summary>
    /// Stops at the first word with no match, so an empty field list fails any non-empty query.
    /// Fields must be string, double, int or null, because SearchWord.Search throws for any other
    /// type.
    /// </summary>
    public bool Verify([NotNull] IReadOnlyList<object> fieldsToSearch)
    {
      if (_searchQuery.IsEmpty())
      {
        return true;
      }

      var searchWords = _searchQuery.SearchWords;
      for (var i = 0; i < searchWords.Count; i++)
      {
        var searchWord = searchWords[i];
        if (!searchWord.Search(fieldsToSearch))
        {
          return false;
        }
      }

      return true;
    }
  }
}
