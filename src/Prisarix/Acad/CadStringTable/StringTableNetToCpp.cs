/*
 * A single process-wide table from .NET text to the native string made for it, so the same text
 * can reuse one native string. Lookups go through GetStringPair, and new entries go through
 * AddStringPair.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.CadStringTable;

public sealed class StringTableNetToCpp
{
    private static StringTableNetToCpp? _table;
    private readonly Dictionary<string, StringPair> _dictionary = new();

    private StringTableNetToCpp()
    {
    }

    public static StringTableNetToCpp Table => _table ?? (_table = new StringTableNetToCpp());

    public void Clear() => _dictionary.Clear();

    public StringPair? GetStringPair(string str)
    {
        _dictionary.TryGetValue(str, out var pair);
        return pair;
    }

    /// <summary>
    /// The given text is stored as the NetString without marshalling. A key that is already present
    /// makes Dictionary.Add throw, so check with GetStringPair first.
    /// </summary>
    public void AddStringPair(string str, ICppString cppString)
    {
        StringPair pair = new()
        {
            CppString = cppString,
            NetString = str
        };
        _dictionary.Add(str, pair);
    }
}
