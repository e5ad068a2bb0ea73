/*
 * Picks a name for a new sheet and then creates the sheet. A given name is trimmed and must be a
 * valid file name not yet taken. Otherwise the name is built from the territory title and the
 * level, cleaned of characters invalid in file names, and numbered until it is free. Each failure
 * is raised as a ToolFailure with a code and a hint.
 */
using System;
using System.IO;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant;

internal static class NewSheets
{
	private const int MaxNumber = 100;

	public static string NameFor(ICadPlans plans, string level, DbAsuSystemElement? territory, string? given)
	{
		plans.ThrowIfNull();
		level.ThrowIfNull();
		if (!string.IsNullOrWhiteSpace(given))
		{
			return Given(plans, given.Trim());
		}
		string named = territory?.Title.Trim() is { Length: > 0 } title ? $"{title} {level}" : level;
		// Splits on invalid file-name characters and on spaces, drops empty pieces and rejoins
		// with single spaces, so "Block  B/Level 1" becomes "Block B Level 1".
		var stem = string.Join(" ", named.Split([.. Path.GetInvalidFileNameChars(), ' '], StringSplitOptions.RemoveEmptyEntries));
		if (stem.Length == 0)
		{
			throw new ToolFailure("invalid_argument", $"Level '{level}' gives no name of a file: give name");
		}
		// Tries the bare stem first, then "stem 2" up to "stem 100", and takes the first that is
		// not taken.
		for (var number = 1; number <= MaxNumber; number++)
		{
			var name = number == 1 ? stem : $"{stem} {number}";
			if (!plans.IsSheetNameTaken(name))
			{
				return name;
			}
		}
		throw new ToolFailure("refused", $"The project has sheets '{stem}' up to '{stem} {MaxNumber}': give name");
	}

	public static int Create(ICadPlans plans, string name)
	{
		plans.ThrowIfNull();
		name.ThrowIfNull();
		// A null result from CreateSheet means no sheet was made; otherwise its number is
		// returned.
		return plans.CreateSheet(name) ?? throw new ToolFailure("refused", $"evviVel made no sheet '{name}': ask the user to add the plan in evviVel, on the location tab of the project editor");
	}

	private static string Given(ICadPlans plans, string name)
	{
		if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
		{
			throw new ToolFailure("invalid_argument", $"'{name}' is no name of a file, as a sheet is: leave out \\ / : * ? \" < > |");
		}
		if (plans.IsSheetNameTaken(name))
		{
			throw new ToolFailure("refused", $"The project has a sheet or a file named '{name}' already: give another name");
		}
		return name;
	}
}
