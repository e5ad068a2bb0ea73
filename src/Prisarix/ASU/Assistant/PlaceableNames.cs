/*
 * Resolves which devices and cabinets a tool acts on, given either a list of names or one element,
 * but not both and not neither. Each name must match exactly one label, compared trimmed and
 * ignoring case; the resolved placeables lose duplicates by key. An element selects every
 * candidate whose tree element the element encloses. Failures carry hints: similar names when none
 * match, and the elements of the matches when several do.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant;

internal static class PlaceableNames
{
	public static ImmutableArray<IAsuPlaceable> Chosen(AsuProjectModel model, ImmutableArray<string>? names, string? element, IEnumerable<IAsuPlaceable> candidates)
	{
		model.ThrowIfNull();
		candidates.ThrowIfNull();
		// A default or empty list counts as no names, so the element is used instead.
		if (names is { } list && !list.IsDefaultOrEmpty)
		{
			if (!string.IsNullOrWhiteSpace(element))
			{
				throw NotOne();
			}
			// Two names resolving to the same placeable give it once, at its first place.
			return [.. list.Select(name => Find(model, name)).DistinctBy(placeable => ((IPlaceable)placeable).Key)];
		}
		if (string.IsNullOrWhiteSpace(element))
		{
			throw NotOne();
		}
		DbAsuSystemElement outer = ElementNumbers.Find(model, element!);
		// Candidates with no tree element are left out.
		return [.. candidates.Where(placeable => placeable.TreeElementOf() is { } inside && model.Territories.Encloses(outer, inside))];
	}

	private static IAsuPlaceable Find(AsuProjectModel model, string name)
	{
		var wanted = name.Trim();
		ImmutableArray<IAsuPlaceable> matching = [.. model.Placeables.Items.Where(placeable => string.Equals(placeable.Label.Trim(), wanted, StringComparison.CurrentCultureIgnoreCase))];
		// No match fails with up to 20 labels sharing the wanted name's stem; several matches fail
		// with the distinct elements they stand in, as titled element names.
		return matching.Length switch
		{
			0 => throw new ToolFailure("not_found", $"No device or cabinet goes by '{wanted}': get_location gives the names",
				NameHints.OfStem([.. model.Placeables.Items.Select(placeable => placeable.Label)], wanted)),
			1 => matching[0],
			_ => throw new ToolFailure("ambiguous", $"Several devices and cabinets go by '{wanted}': give the element they stand in instead", [.. matching.Select(placeable => placeable.TreeElementOf()).OfType<DbAsuSystemElement>().DistinctBy(element => element.DbId).Select(element => ElementNumbers.Titled(model, element))])
		};
	}

	private static ToolFailure NotOne() => new("invalid_argument", "Give exactly one of names, element");
}
