using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The levels a block holds, looked up by the name they are given - <c>get_location</c> reports them by it,
/// so it is the name the caller has.
/// </summary>
/// <remarks>
/// The building disambiguates a name several blocks share.
/// </remarks>
internal static class LevelNames
{
	/// <summary>
	/// How many candidates an error names.
	/// </summary>
	private const int MaxHints = 20;

	/// <summary>
	/// The level a name names, in the block the building names when there is one.
	/// </summary>
	/// <remarks>
	/// Compared ignoring case and the spaces around a level's own name; failing that, against the name the
	/// level is shown by.
	/// </remarks>
	/// <exception cref="ToolFailure">No level, several, or none in the building it names</exception>
	public static DbSpatialLevel Find(AsuProjectModel model, string name, string? building)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(name);

		// Only the given name is trimmed here; a level's own name is trimmed in each comparison
		// below.
		var wanted = name.Trim();
		var candidates = model.Spatial.Levels.InOrder;

		if (!string.IsNullOrWhiteSpace(building))
		{
			// A blank or whitespace-only building means no filter: every level of the project
			// stays a candidate.
			var row = AsuSpatialKeys.Building(TerritorialBlocks.Find(model, building!, "a level stands in a building, a territorial block"));

			candidates = candidates.Where(level => RowRef.BuildingOf(level) == row).ToImmutableArray();
		}

		// The exact own name is tried first, so a level named plainly wins over one whose shown
		// title happens to read the same.
		var matching = candidates.Where(level => string.Equals(level.Name.Trim(), wanted, System.StringComparison.CurrentCultureIgnoreCase)).ToImmutableArray();

		if (matching.IsEmpty)
		{
			// The fallback lets a caller pass back a title it was given, such as "Level 1 (B2)",
			// and still find the level.
			matching = candidates.Where(level => string.Equals(Titled(model, level), wanted, System.StringComparison.CurrentCultureIgnoreCase)).ToImmutableArray();
		}

		switch (matching.Length)
		{
			case 0:
				// At most MaxHints titles are offered, taken from the candidates after the
				// building filter.
				throw new ToolFailure("not_found", $"No level is named '{wanted}': get_location gives the levels",
					candidates.Take(MaxHints).Select(level => Titled(model, level)).ToImmutableArray());
			case 1:
				return matching[0];
			// An ambiguous match names every match, with no MaxHints cap, so the caller can see
			// which building to give.
			default:
				throw new ToolFailure("ambiguous",
					"Several levels are named '" + wanted + "': give building",
					matching.Select(level => Titled(model, level)).ToImmutableArray());
		}
	}

	/// <summary>
	/// The name a level is shown by: its own, marked with the number of the block it stands in when it
	/// stands in one.
	/// </summary>
	private static string Titled(AsuProjectModel model, DbSpatialLevel level)
	{
		var building = ElementNumbers.NumberOf(model, model.Territories.ElementOf(RowRef.BuildingOf(level)));

		// A level in no numbered block keeps its bare name, so two such levels can show the same
		// title.
		return building is null ? level.Name : $"{level.Name} ({building})";
	}
}
