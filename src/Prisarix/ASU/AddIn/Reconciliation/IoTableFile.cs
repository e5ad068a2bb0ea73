using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// Reads a workbook into an <see cref="IoTable"/>. Each worksheet of the book is a candidate, the first one with a header line is the table.
/// </summary>
public static class IoTableFile
{
	/// <summary>
	/// Reads the book. The cells are taken as text from their cached values, numbers in the invariant culture.
	/// </summary>
	/// <param name="book">
	/// The opened book.
	/// </param>
	/// <param name="fileName">
	/// Its name – a caption for the messages.
	/// </param>
	/// <returns>
	/// The table, or null when the book carries none: the caller decides what to say about it then.
	/// </returns>
	public static IoTable? Read(Stream book, string fileName)
	{
		Guard.ThrowIf.Argument.IsNull(book, nameof(book));
		Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

		using var workbook = new XLWorkbook(book);

		// Every worksheet is flattened before the search, even those after the one that holds the
		// table.
		return IoTable.Find(fileName, [.. workbook.Worksheets.Select(LinesOf)]);
	}

	/// <summary>
	/// A worksheet's cells, cut down to the area that is filled – its every line, empty ones included, since a row is remembered by where it stands.
	/// </summary>
	private static ImmutableArray<ImmutableArray<string>> LinesOf(IXLWorksheet sheet)
	{
		// An empty sheet gives zero lines and zero columns, so it yields an empty page, not an
		// error.
		var lastLine = sheet.LastRowUsed()?.RowNumber() ?? 0;
		var lastColumn = sheet.LastColumnUsed()?.ColumnNumber() ?? 0;

		// Capacities equal the exact counts, which MoveToImmutable needs, since it throws when the
		// count differs from the capacity.
		var lines = ImmutableArray.CreateBuilder<ImmutableArray<string>>(lastLine);

		for (var line = 1; line <= lastLine; line++)
		{
			var cells = ImmutableArray.CreateBuilder<string>(lastColumn);
			for (var column = 1; column <= lastColumn; column++)
			{
				cells.Add(TextOf(sheet.Cell(line, column)));
			}

			lines.Add(cells.MoveToImmutable());
		}

		return lines.MoveToImmutable();
	}

	private static string TextOf(IXLCell cell)
	{
		var value = cell.CachedValue;

		// Numbers use the invariant culture so that a decimal point, not a local comma, reaches
		// the comparison.
		return value.IsNumber
			? value.GetNumber().ToString(CultureInfo.InvariantCulture)
			: value.ToString(CultureInfo.InvariantCulture);
	}
}
