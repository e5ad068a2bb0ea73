/*
 * Keeps native strings paired with their marshalled .NET text. A record holds one main pair plus
 * an optional list of further pairs that share it.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.CadStringTable;

public class StringPair
{
    public ICppString CppString { get; set; }

    public string NetString { get; set; }
}

public class StringRecord
{
    public StringRecord(StringPair pair)
    {
        MainStringPair = pair;
    }

    /// <summary>
    /// The NetString is marshalled once, here, and returned. The first string goes to
    /// MainStringPair if that is empty. Later strings go to StringPairs, which is created on first
    /// use. For example, new StringRecord(a) followed by AddString(b) leaves a as main and [b] in
    /// the list.
    /// </summary>
    public string AddString(ICppString cppString)
    {
        StringPair pair = new()
        {
            CppString = cppString,
            NetString = cppString.MarshalString()
        };
        if (MainStringPair is null)
        {
            MainStringPair = pair;
            return pair.NetString;
        }

        StringPairs ??= new List<StringPair>();
        StringPairs.Add(pair);
        return pair.NetString;
    }

    /// <summary>
    /// True until a second pair lands in StringPairs, even when MainStringPair is still null.
    /// </summary>
    public bool IsSingle => StringPairs is null;

    public StringPair? MainStringPair { get; set; }

    public List<StringPair>? StringPairs { get; set; }
}
