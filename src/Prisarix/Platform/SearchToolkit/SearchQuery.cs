/*
 * Wraps raw words as SearchWord objects, each parsed for a number once, up front. A query with no
 * words counts as empty.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Prisarix.Platform.SearchToolkit
{
  [PublicAPI]
  public sealed class SearchQuery
  {
    public SearchQuery(IReadOnlyList<string> searchWords)
    {
      SearchWords = searchWords.Select(word => new SearchWord(word)).ToList();
    }

    public bool IsEmpty()
    {
      return SearchWords.Count == 0;
    }

    public IReadOnlyList<SearchWord> SearchWords { get; }
  }
}
