/*
 * Picks up to 20 names to suggest when a wanted name is not found, preferring names that share its
 * leading letters.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant;

internal static class NameHints
{
	private const int MaxHints = 20;

	public static ImmutableArray<string> OfStem(ImmutableArray<string> names, string wanted)
	{
		wanted.ThrowIfNull();
		// The stem is the run of characters before the first digit: "QF12" gives "QF", while "12A"
		// gives an empty stem and no filtering.
		var stem = new string([.. wanted.TakeWhile(letter => !char.IsDigit(letter))]);
		ImmutableArray<string> namesOfStem = stem.Length == 0 ? [] : [.. names.Where(name => name.StartsWith(stem, StringComparison.CurrentCultureIgnoreCase))];
		return [.. (namesOfStem.IsEmpty ? names : namesOfStem).Take(MaxHints)];
	}
}
