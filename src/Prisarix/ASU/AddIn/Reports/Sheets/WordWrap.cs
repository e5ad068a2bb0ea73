/*
 * Greedy word wrap. The text is split on single spaces, and each word is added to the current line
 * while the measured width stays within the limit; when it would not, the current line is closed
 * and a new one starts with that word.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

public static class WordWrap
{
    private const char Space = ' ';

    public static ImmutableArray<string> Of(string text,
                                            double width,
                                            Func<string, double> measure)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        Guard.ThrowIf.Argument.IsNull(measure, nameof(measure));
        var lines = ImmutableArray.CreateBuilder<string>();
        var line = string.Empty;
        foreach (var word in text.Split(Space))
        {
            var candidate = line.Length == 0 ? word : line + Space + word;
            // The first word on a line is always accepted, so a word wider than the limit still
            // gets a line of its own. For example, with a width of 10 and "short verylongword",
            // "short" and then "verylongword" each get a line.
            if (line.Length > 0 && measure(candidate) > width)
            {
                lines.Add(line);
                line = word;
            }
            else
            {
                line = candidate;
            }
        }
        // The last line is always added, so empty text returns one empty line.
        lines.Add(line);
        return lines.ToImmutable();
    }
}
