using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.Marking;

/// <summary>
/// Names made free by a counter at their end, for rows that are not numbered by a mask; names compare
/// case-insensitively in the current culture.
/// </summary>
public static class NumberedNames
{
    /// <summary>
    /// The first of <paramref name="stem"/>1, <paramref name="stem"/>2 … that is not among <paramref name="taken"/>.
    /// </summary>
    public static string Next(string stem, IEnumerable<string> taken)
    {
        Guard.ThrowIf.Argument.IsNull(stem);
        Guard.ThrowIf.Argument.IsNull(taken);
        return FirstFree(stem, 1, taken);
    }

    /// <summary>
    /// A free name like <paramref name="name"/>: its counter at the end raised until the name is not among
    /// <paramref name="taken"/>; a name without a counter gets one from 2, so "AHU" becomes "AHU2" and "AHU2"
    /// becomes "AHU3".
    /// </summary>
    public static string NextLike(string name, IEnumerable<string> taken)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(taken);
        var trimmed = name.Trim();
        var digits = trimmed.Length - trimmed.Reverse().TakeWhile(char.IsDigit).Count();
        var stem = trimmed.Substring(0, digits);
        // A counter too long for an int is kept as part of the stem, so the name still gets a free counter.
        return digits < trimmed.Length && int.TryParse(trimmed.Substring(digits), NumberStyles.None, CultureInfo.InvariantCulture, out var counter)
            && counter < int.MaxValue
            ? FirstFree(stem, counter + 1, taken)
            : FirstFree(trimmed, 2, taken);
    }

    private static string FirstFree(string stem, int from, IEnumerable<string> taken)
    {
        var used = new HashSet<string>(taken.Where(name => name is not null), StringComparer.CurrentCultureIgnoreCase);
        var number = from;
        while (used.Contains(stem + number.ToString(CultureInfo.InvariantCulture)))
            number++;
        return stem + number.ToString(CultureInfo.InvariantCulture);
    }
}
