using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The rooms of a level, and which room a reader means.
/// A room is named by its number, its name or both; a phrase may also
/// name one by its number among other words.
/// </summary>
internal static class RoomNames
{
	/// <summary>
	/// Caps how many rooms the not_found failure lists as hints, so a large level does not flood
	/// the reply.
	/// </summary>
	private const int MaxHints = 20;

	/// <summary>
	/// A word is a run of letters or digits, and may be joined by '.', '/' or '-'. This keeps room
	/// numbers such as "1.12" or "A-3" as one word.
	/// </summary>
	private static readonly Regex Word = new(
		"[\\p{L}\\p{N}]+(?:[./-][\\p{L}\\p{N}]+)*",
		RegexOptions.CultureInvariant);

	/// <summary>
	/// The room a tool was asked for, by its exact number, name or title.
	/// </summary>
	public static DbSpatialRoom Find(AsuProjectModel model, DbSpatialLevel level, string room)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(level);
		Guard.ThrowIf.Argument.IsNull(room);

		// Candidates are trimmed before comparing as well, so stray spaces on either side never
		// block a match.
		var wanted = room.Trim();
		var rooms = model.Spatial.Rooms.On(level);
		return One(level, rooms, wanted, Exact(rooms, wanted));
	}

	/// <summary>
	/// The room a phrase names: exactly, or else by its number among the
	/// words of the phrase.
	/// </summary>
	public static DbSpatialRoom FindInPhrase(AsuProjectModel model, DbSpatialLevel level, string phrase)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(level);
		Guard.ThrowIf.Argument.IsNull(phrase);

		var wanted = phrase.Trim();
		var rooms = model.Spatial.Rooms.On(level);
		var direct = Exact(rooms, wanted);
		return One(level, rooms, wanted, direct.IsEmpty ? NumberAmongWords(rooms, wanted) : direct);
	}

	/// <summary>
	/// Whether a text names a room of a level — plainly, nothing thrown
	/// over an ordinary question that happens to go with one.
	/// </summary>
	public static bool NamesRoom(AsuProjectModel model, DbSpatialLevel level, string text)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(level);
		Guard.ThrowIf.Argument.IsNull(text);

		// Only an exact match counts here, and no failure is thrown, so an ordinary question is
		// simply answered false.
		return !Exact(model.Spatial.Rooms.On(level), text.Trim()).IsEmpty;
	}

	private static DbSpatialRoom One(
		DbSpatialLevel level, ImmutableArray<DbSpatialRoom> rooms, string wanted,
		ImmutableArray<DbSpatialRoom> found) =>
		found.Length switch
		{
			1 => found[0],
			0 => throw new ToolFailure(
				"not_found",
				$"Level '{level.Name}' has no room '{wanted}': get_location with plan or level " +
				"gives the rooms of a level",
				rooms.Take(MaxHints).Select(Titled).ToImmutableArray()),
			_ => throw new ToolFailure(
				"ambiguous",
				$"Several rooms of level '{level.Name}' go by '{wanted}'",
				found.Select(Titled).ToImmutableArray()),
		};

	private static ImmutableArray<DbSpatialRoom> Exact(
		ImmutableArray<DbSpatialRoom> rooms, string wanted)
	{
		// An empty request matches nothing and ends in not_found, never in a match on a room with
		// a blank number or name.
		if (wanted.Length == 0)
			return ImmutableArray<DbSpatialRoom>.Empty;

		// Number, then name, then title. The first field with any match wins, so a room whose name
		// equals another room's number never makes the request ambiguous.
		var equal = Equal(rooms, candidate => candidate.Number, wanted);

		if (equal.IsEmpty)
			equal = Equal(rooms, candidate => candidate.Name, wanted);

		if (equal.IsEmpty)
			equal = Equal(rooms, Titled, wanted);

		return equal;
	}

	private static ImmutableArray<DbSpatialRoom> Equal(
		ImmutableArray<DbSpatialRoom> rooms,
		Func<DbSpatialRoom, string> name,
		string wanted) =>
		rooms.Where(room => string.Equals(
			name(room).Trim(),
			wanted,
			StringComparison.CurrentCultureIgnoreCase))
			.ToImmutableArray();

	private static ImmutableArray<DbSpatialRoom> NumberAmongWords(
		ImmutableArray<DbSpatialRoom> rooms, string wanted)
	{
		var words = WordsOf(wanted);
		// Words used in the name of any room on the level. A word from this set cannot be passed
		// off as filler.
		var named = rooms.SelectMany(room => WordsOf(room.Name)).ToHashSet(StringComparer.CurrentCultureIgnoreCase);

		return rooms.Where(room =>
		{
			var number = room.Number.Trim();
			var own = WordsOf(room.Name);

			// The phrase must hold the room's number. Every other word must be that number, a word
			// of this room's own name, or a digit-free word found in no room name. For example,
			// "room 101 kitchen" finds room 101 named Kitchen. "101 and 102" finds nothing,
			// because "102" is a foreign number.
			return words.Contains(number) &&
				words.All(word => string.Equals(word, number, StringComparison.CurrentCultureIgnoreCase)
					|| own.Contains(word)
					|| (!word.Any(char.IsDigit) && !named.Contains(word)));
		})
			.ToImmutableArray();
	}

	private static HashSet<string> WordsOf(string text) =>
		Word.Matches(text).Cast<Match>()
			.Select(match => match.Value)
			.ToHashSet(StringComparer.CurrentCultureIgnoreCase);

	private static string Titled(DbSpatialRoom room)
	{
		var name = room.Name.Trim();
		// Gives "101 (Kitchen)", or just "101" when the name is blank.
		return name.Length == 0 ? room.Number : $"{room.Number} ({name})";
	}
}
