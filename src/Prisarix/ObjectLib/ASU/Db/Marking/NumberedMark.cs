using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Prisarix.ObjectLib.ASU.Db.Marking;

/// <summary>
/// A marking mask with everything but the number filled in: it makes the designation of any number.
/// </summary>
public sealed class NumberedMark
{
    private static readonly Regex Digits = new(@"\d+", RegexOptions.CultureInvariant);

    private readonly Func<string, string> _format;

    /// <summary>
    /// Makes the mark that formats the text of a number with <paramref name="format"/>; the masks fill their number
    /// field with it, so an empty text leaves the field empty.
    /// </summary>
    public NumberedMark(Func<string, string> format)
    {
        Guard.ThrowIf.Argument.IsNull(format);
        _format = format;
    }

    /// <summary>
    /// The designation of the number <paramref name="number"/>.
    /// </summary>
    public string Of(int number) => _format(number.ToString(CultureInfo.InvariantCulture)) ?? string.Empty;

    /// <summary>
    /// The smallest number from 1 whose designation is not among <paramref name="taken"/>; designations compare
    /// case-insensitively in the current culture.
    /// </summary>
    public int Next(IEnumerable<string> taken)
    {
        Guard.ThrowIf.Argument.IsNull(taken);
        var used = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
        foreach (var designation in taken)
        {
            if (designation is not null)
                used.Add(designation);
        }

        var number = 1;
        while (used.Contains(Of(number)))
            number++;
        return number;
    }

    /// <summary>
    /// The number whose designation is <paramref name="designation"/>, or null when the mark makes no such
    /// designation. Each run of digits in the designation is tried as the number.
    /// </summary>
    public int? NumberIn(string designation)
    {
        Guard.ThrowIf.Argument.IsNull(designation);
        foreach (Match digits in Digits.Matches(designation))
        {
            if (int.TryParse(digits.Value, out var number) && number > 0
                && string.Equals(Of(number), designation, StringComparison.Ordinal))
                return number;
        }
        return null;
    }
}
