using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>A stored project element with its marking mark.</summary>
/// <typeparam name="TRow">The type of the stored row.</typeparam>
public readonly record struct StoredMark<TRow>(TRow Row, NumberedMark? Mark, bool IsAutomatic)
	where TRow : class, IMarkedRow;
/// <summary>Marking of stored rows by masks — designations, serial numbers, renaming.</summary>
public static class StoredMarks
{
	/// <summary>
	/// Whether the designation is the marking of the masks — assigned by a mask, not
	/// typed manually.
	/// </summary>
	public static bool IsByMask(this IMarkedRow row)
	{
		ThrowIf.Argument.IsNull(row);
		// A number of zero or less, or a designation edited after marking, makes the row manual.
		return row.MarkNumber > 0 && row.Designation == row.MarkedAs;
	}
	/// <summary>Marks the row by it mask with the given number.</summary>
	public static void Assign(IMarkedRow row, NumberedMark mark, int number)
	{
		ThrowIf.Argument.IsNull(row);
		ThrowIf.Argument.IsNull(mark);
		var designation = mark.Of(number);
		row.Designation = designation;
		row.MarkNumber = number;
		row.MarkedAs = designation;
	}
	/// <summary>Assigns the designation to the row, as marked by the mask when it matches it.</summary>
	public static void Name(IMarkedRow row, NumberedMark? mark, string designation)
	{
		ThrowIf.Argument.IsNull(row);
		ThrowIf.Argument.IsNull(designation);
		if (mark?.NumberIn(designation) is int number)
			Assign(row, mark, number);
		else
			row.Designation = designation;
	}
	/// <summary>
	/// Marks the automatically marked rows — renames and renumbers changed ones.
	/// Manually marked rows keep their designations; both reserve the numbers of
	/// their designations.
	/// </summary>
	/// <returns>The rows whose designation or number changed.</returns>
	public static ImmutableArray<TRow> Update<TRow>(ImmutableArray<StoredMark<TRow>> marks)
		where TRow : class, IMarkedRow
	{
		// Designations compare case-insensitively in the current culture, so "K1" and "k1"
		// collide.
		var taken = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
		var masked = new List<(TRow Row, NumberedMark Mark, int Number)>();
		foreach (var (row, mark, isAutomatic) in marks)
			if (isAutomatic && mark is { } by && IsByMask(row))
				masked.Add((row, by, row.MarkNumber));
			else
				taken.Add(row.Designation);
		// Seeded with every current designation, manual and by mask, so Next never hands out a
		// number still held by a row not yet processed.
		var assigned = taken
			.Concat(masked.Select(entry => entry.Mark.Of(entry.Number)))
			.ToList();
		var updated = ImmutableArray.CreateBuilder<TRow>();
		foreach (var (row, mark, current) in masked)
		{
			// A row keeps its number unless a manual row or an earlier row in this loop already
			// holds that designation; then it takes the next free one.
			var number = taken.Contains(mark.Of(current)) ? mark.Next(assigned) : current;
			var designation = mark.Of(number);
			taken.Add(designation);
			assigned.Add(designation);
			// Only rows whose designation, number or recorded marking actually differ are
			// reassigned and returned.
			if (row.Designation != designation || row.MarkNumber != number || row.MarkedAs != designation)
			{
				Assign(row, mark, number);
				updated.Add(row);
			}
		}
		return updated.ToImmutable();
	}
	/// <summary>Sets the marking mode of the row and renumbers it.</summary>
	public static void SetByMask<TRow>(StoredMark<TRow> mark, bool byMask, IEnumerable<TRow> others)
		where TRow : class, IMarkedRow
	{
		ThrowIf.Argument.IsNull(others);
		var row = mark.Row;
		if (!byMask)
		{
			// Clearing the recorded marking is enough to make IsByMask false, so the row is kept
			// as typed from then on.
			row.MarkedAs = string.Empty;
			return;
		}
		if (mark.Mark is not { } definition)
			return;
		var siblings = others.ToImmutableArray();
		var designation = row.Designation;
		var number = row.MarkNumber <= 0 ? default(int?) : row.MarkNumber;
		// Prefers the number read from the current designation, then the stored positive number,
		// then the next number free among the siblings.
		row.MarkNumber = definition.NumberIn(designation)
			?? number
			?? definition.Next(siblings.Select(other => other.Designation));
		row.MarkedAs = designation;
		Remark(mark, siblings);
	}
	/// <summary>Marks the row by a mask, renumbering it when it is taken.</summary>
	public static void Remark<TRow>(StoredMark<TRow> mark, IEnumerable<TRow> others)
		where TRow : class, IMarkedRow
	{
		ThrowIf.Argument.IsNull(others);
		// Siblings are passed as manual so they only reserve their designations; only this row can
		// be renumbered.
		var siblings = others.Select(other => new StoredMark<TRow>(other, null, false));
		Update(siblings.Append(mark with { IsAutomatic = true }).ToImmutableArray());
	}
}
