using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Platform.SearchToolkit
{
  [PublicAPI]
  public sealed class SearchWord
  {
    /// <summary>
    /// Tolerance for matching numeric fields.
    /// </summary>
    private static readonly DoubleEpsilonComparer EpsilonComparer = new DoubleEpsilonComparer(0.00001D);

    /// <summary>Initializes a new instance of the <see cref="SearchWord" /> class.</summary>
    /// <param name="word">The search string.</param>
    public SearchWord(string word)
    {
      Word = word;
      // Number keeps its default when parsing fails; IsNumber guards every numeric comparison.
      IsNumber = DoubleParser.TryParse(word, out var number);
      if (IsNumber)
      {
        Number = number;
      }
    }

    /// <summary>Gets the word.</summary>
    /// <value>The word.</value>
    public string Word { get; }

    /// <summary>Gets a value indicating whether this word is numeric.</summary>
    /// <value>
    ///   <c>true</c> if this word is numeric; otherwise, <c>false</c>.</value>
    public bool IsNumber { get; }

    /// <summary>Gets the number.</summary>
    /// <value>The number.</value>
    public double Number { get; }

    /// <summary>Searches in the specified search scope.</summary>
    /// <param name="fieldsToSearch">The search scope.</param>
    public bool Search([NotNull] IReadOnlyList<object> fieldsToSearch)
    {
      // A match in any one field is enough; null fields are skipped.
      for (var i = 0; i < fieldsToSearch.Count; i++)
      {
        var field = fieldsToSearch[i];
        if (field == null)
        {
          continue;
        }

        var isTargetFound = false;
        switch (field)
        {
          case string s1:
          {
            isTargetFound = SearchString(s1);
            break;
          }
          case double d:
          {
            isTargetFound = SearchDouble(d);
            break;
          }
          case int i1:
          {
            isTargetFound = SearchDouble(i1);
            break;
          }
          // Only string, double and int fields are supported; any other type throws with the type
          // name.
          default:
            throw new ArgumentOutOfRangeException(field.GetType().Name);
        }

        if (isTargetFound)
        {
          return true;
        }
      }

      return false;
    }

    private bool SearchString(string stringToSearchIn)
    {
      // Ordinal, case-insensitive substring match, so a numeric word also matches text: "12" is
      // found in "A123".
      return stringToSearchIn.IndexOf(Word, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private bool SearchDouble(double number)
    {
      // Int fields are widened to double; a non-numeric word never matches a number field.
      return IsNumber && EpsilonComparer.Compare(number, Number) == 0;
    }
  }
}
