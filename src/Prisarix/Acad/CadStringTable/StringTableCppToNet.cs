/*
 * A single process-wide table that maps an int hash to the record of native strings marshalled
 * under it. AddPair starts a record, and GetRecord lets callers find it and add more strings to
 * it.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.CadStringTable;

public sealed class StringTableCppToNet
{
    /// <summary>
    /// Created lazily on the first read of Table and kept until the process ends. Clear empties it
    /// but does not replace it.
    /// </summary>
    private static StringTableCppToNet? _table;
    private readonly Dictionary<int, StringRecord> _dictionary = new();

    private StringTableCppToNet()
    {
    }

    public static StringTableCppToNet Table => _table ?? (_table = new StringTableCppToNet());

    public void Clear() => _dictionary.Clear();

    /// <summary>
    /// Marshals the string once and stores it as the main pair of a new record. A hash code already
    /// in the table makes Dictionary.Add throw, so callers look the hash up with GetRecord first.
    /// </summary>
    public string AddPair(int hashCode, ICppString cppString)
    {
        StringPair pair = new()
        {
            CppString = cppString,
            NetString = cppString.MarshalString()
        };
        StringRecord record = new(pair);
        _dictionary.Add(hashCode, record);
        return pair.NetString;
    }

    /// <summary>
    /// Returns null when the hash is absent instead of throwing.
    /// </summary>
    public StringRecord? GetRecord(int hashCode)
    {
        _dictionary.TryGetValue(hashCode, out StringRecord? record);
        return record;
    }
}
