using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ExcelDataReader;

using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Reads the cell values of a workbook.</summary>
internal sealed class XlsxAttachmentReader : IDocumentReader
{
    /// <summary>The first day that the date format of a spreadsheet can represent.</summary>
    private static readonly DateTime FirstDay = new DateTime(1900, 1, 1);

    private readonly long _maxUnpackedBytes;
    private readonly int _maxCharacters;

    /// <summary>Creates the reader.</summary>
    /// <param name="maxUnpackedBytes">The maximum total size of the data inside the workbook.</param>
    /// <param name="maxCharacters">The maximum number of characters.</param>
    public XlsxAttachmentReader(long maxUnpackedBytes, int maxCharacters)
    {
        _maxUnpackedBytes = maxUnpackedBytes;
        _maxCharacters = maxCharacters;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Extensions { get; } = ImmutableArray.Create(".xlsx");

    public Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(content);
        // Encryption is checked first, since a protected file isn't a zip package and would fail
        // the size check.
        OfficeEncryption.ThrowIfEncrypted(content);
        // The size check runs before the reader parses, and restores the stream position.
        OfficePackage.ThrowIfTooLarge(content, _maxUnpackedBytes, cancellationToken);

        // ExcelDataReader needs the code page provider; registering it again is harmless.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        using (IExcelDataReader workbook = ExcelReaderFactory.CreateOpenXmlReader(content, new ExcelReaderConfiguration { LeaveOpen = true }))
        {
            TextLimit text = new TextLimit(_maxCharacters);
            string separator = "";

            do
            {
                // A sheet gets its heading only when a row with content is found, so empty sheets
                // leave no trace.
                string heading = $"{separator}## {workbook.Name}\n";

                while (workbook.Read())
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    string? line = RowText(workbook);

                    if (line is { Length: > 0 })
                    {
                        text.Append(heading);
                        text.Append(line);
                        // After the first row, the heading is just a line break between rows.
                        heading = "\n";
                        separator = "\n\n";
                    }
                }
            }
            while (workbook.NextResult());

            return Task.FromResult(new DocumentContent(text.Text, text.OmittedLength, ImmutableArray<DocumentImage>.Empty));
        }
    }

    /// <summary>Gets the visible values of the current row.</summary>
    private static string RowText(IExcelDataReader row)
    {
        List<string> cells = new List<string>(row.FieldCount);

        for (int index = 0; index < row.FieldCount; index++)
            cells.Add(CellText(row.GetValue(index)));

        // Trailing empty cells carry no data.
        int lastContent =
            cells.FindLastIndex(cell => !string.IsNullOrWhiteSpace(cell)) + 1;

        // Rows of only blank cells give an empty string and are skipped by the caller.
        return string.Join(" | ", cells.Take(lastContent));
    }

    /// <summary>Gets the readable form of a value.</summary>
    private static string CellText(object? value) =>
        value switch
        {
            null => "",
            string text => text.ReplaceLineEndings(" "),
            bool boolean => boolean ? "TRUE" : "FALSE",
            DateTime moment => DateText(moment),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""
        };

    /// <summary>Gets the readable form of a date.</summary>
    private static string DateText(DateTime moment)
    {
        // Dates before any day representable by the date format keep only the time of day.
        string format = moment < FirstDay ? "HH:mm:ss" : moment.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss";

        return moment.ToString(format, CultureInfo.InvariantCulture);
    }
}
