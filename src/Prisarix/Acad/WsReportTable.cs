using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad;

/// <summary>
/// A table report to be drawn in the CAD document from block templates: the templates and page
/// settings, the text styles, the columns (by tag) and the rows. <see cref="ToReportTableDto"/>
/// gives the form the native report wizard takes.
/// </summary>
public sealed class WsReportTable
{
    private readonly List<string> _columns = new List<string>();
    private readonly List<WsReportRecord> _records = new List<WsReportRecord>();

    /// <summary>
    /// Block file of the table rows.
    /// </summary>
    public string RowPath { get; set; }

    /// <summary>
    /// Block file of the table header.
    /// </summary>
    public string HeaderPath { get; set; }

    /// <summary>
    /// Template of the first page.
    /// </summary>
    public string FirstPage { get; set; }

    /// <summary>
    /// Template of the following pages.
    /// </summary>
    public string OtherPage { get; set; }

    public string PageFormat { get; set; }

    /// <summary>
    /// Rows on the first page.
    /// </summary>
    public int PerStartLines { get; set; }

    /// <summary>
    /// Rows on each following page.
    /// </summary>
    public int PerNextLines { get; set; }

    /// <summary>
    /// Number of the first page.
    /// </summary>
    public int StartingPageNumber { get; set; } = 1;

    /// <summary>
    /// Whether the rows are numbered.
    /// </summary>
    public bool IsNumerical { get; set; }

    /// <summary>
    /// Column that takes the row numbers; empty for none.
    /// </summary>
    public string NumberColName { get; set; }

    public string HeaderStyle { get; set; }

    public double HeaderHeight { get; set; }

    public string ContentStyle { get; set; }

    public double ContentHeight { get; set; }

    /// <summary>
    /// Tags of the columns in their order.
    /// </summary>
    public IReadOnlyList<string> Columns => _columns;

    public IReadOnlyList<WsReportRecord> Records => _records;

    /// <summary>
    /// Adds a column; the tag keys the cells of the rows.
    /// </summary>
    public void AddColumn(string tag)
    {
        _columns.Add(tag);
    }

    /// <summary>
    /// Adds an empty row at the end and returns it.
    /// </summary>
    public WsReportRecord AddNewRecord()
    {
        var record = new WsReportRecord();
        _records.Add(record);
        return record;
    }

    /// <summary>
    /// The table for the native wizard: every row gives its cells in column order, with an empty
    /// string where a cell was not set.
    /// </summary>
    public ReportTableDto ToReportTableDto()
    {
        return new ReportTableDto
        {
            DataArr = new string[0],
            IsNumerical = IsNumerical,
            ReportRecords = _records.Select(record => new ReportRecordDto
            {
                DataArr = _columns.Select(column => record[column] ?? string.Empty).ToArray(),
                IsNumerical = IsNumerical
            }).ToArray(),
            ColNames = _columns.ToArray(),
            RowPath = RowPath ?? string.Empty,
            HeaderPath = HeaderPath ?? string.Empty,
            PerStartLines = PerStartLines,
            PerNextLines = PerNextLines,
            NumberColName = NumberColName ?? string.Empty,
            PageFormat = PageFormat ?? string.Empty,
            FirstPage = FirstPage ?? string.Empty,
            OtherPage = OtherPage ?? string.Empty,
            ChapterStyle = string.Empty,
            ContentStyle = ContentStyle ?? string.Empty,
            HeaderStyle = HeaderStyle ?? string.Empty,
            ContentHeight = ContentHeight,
            HeaderHeight = HeaderHeight,
            StartingPageNumber = StartingPageNumber
        };
    }
}

/// <summary>
/// A row of a <see cref="WsReportTable"/>: cell values by column tag.
/// </summary>
public sealed class WsReportRecord
{
    private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

    /// <summary>
    /// Value of the cell under the column tag; null when not set.
    /// </summary>
    public string this[string tag]
    {
        get => tag != null && _values.TryGetValue(tag, out var value) ? value : null;
        set => _values[tag] = value;
    }
}
