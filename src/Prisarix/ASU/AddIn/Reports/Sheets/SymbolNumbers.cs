/*
 * Serializes a string-to-integer map as "key=value" pairs joined by semicolons and parses such
 * text back, using invariant culture both ways.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using System;
using System.Globalization;
using System.Linq;


namespace Prisarix.ASU.AddIn.Reports.Sheets;

public static class SymbolNumbers
{
    private const char Separator = ';';
    private const char Assignment = '=';

    public static string Write(ConstantDictionary<string, int> numbers)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(numbers.IsValid, nameof(numbers));
        // Pairs are sorted by value, not by key. For example, {B=2, A=1} is written as "A=1;B=2".
        return string.Join(";", numbers
            .AsEnumerable()
            .OrderBy(pair => pair.Value)
            .Select(pair => FormattableString.Invariant($"{pair.Key}={pair.Value}")));
    }
    public static ConstantDictionary<string, int> Read(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        var builder = ConstantDictionary.CreateBuilder<string, int>();
        foreach (var parts in text.Split(Separator).Select(item => item.Split(Assignment)))
        {
            // An item is kept only if it splits into exactly two parts around "=", has a non-empty
            // key, and has a value made only of digits. NumberStyles.None rejects signs and
            // whitespace, so "a=-1" and "a= 1" are skipped.
            if (parts.Length == 2 && parts[0].Length > 0 && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out int number))
            {
                builder.TryAdd(parts[0], number);
            }
        }
        return builder.MoveToConstant();
    }
}
