/*
 * Splits the lines of one cable journal into a tree of sheets that mirrors the project's system
 * tree. Of keeps only the lines whose head belongs to the journal and makes a root sheet with
 * records for every span of those lines. It then adds one child sheet per root system element.
 * Each element's sheet holds the records for spans whose element lies under it and recurses into
 * that element's children. All sheets read the same filtered lines and the same length lookup.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

public sealed class CableJournalSheet([Argument(typeof(string))] string name, ImmutableArray<AsuCableJournalRecord> records,
                                      ImmutableArray<CableJournalSheet> children)
{
    public string Name { get; } = name;
    public ImmutableArray<AsuCableJournalRecord> Records { get; } = records;
    public ImmutableArray<CableJournalSheet> Children { get; } = children;
    /// <summary>
    /// Has no name, no records and no children.
    /// </summary>
    public static CableJournalSheet Empty { get; } = new(string.Empty, [], []);
}

public sealed class CableJournalSheets
{
    private readonly AsuProjectModel _model;
    private readonly ImmutableArray<CableLine> _lines;
    private readonly Func<CableSpanKey, SpanLength?> _lengths;

    private CableJournalSheets(AsuProjectModel model, ImmutableArray<CableLine> lines, Func<CableSpanKey, SpanLength?> lengths)
    {
        _model = model;
        _lines = lines;
        _lengths = lengths;
    }

    public static CableJournalSheet Of(AsuProjectModel model, CableJournal journal, Func<CableSpanKey, SpanLength?> lengths)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(journal);
        Guard.ThrowIf.Argument.IsNull(lengths);
        // Lines are filtered once here and stored, so every sheet scans the same list.
        var lines = model.Cables.Lines().Where(line => line.Head.Journal == journal);
        var sheets = new CableJournalSheets(model, [.. lines], lengths);
        // The root sheet has an empty name and takes every span.
        return new(string.Empty, sheets.Records(_ => true), sheets.SheetsOf(model.Systems.Roots));
    }

    private ImmutableArray<CableJournalSheet> SheetsOf(ImmutableArray<DbAsuSystemElement> elements) => [.. elements.Select(Sheet)];

    private CableJournalSheet Sheet(DbAsuSystemElement element)
    {
        // The subtree's database ids go into a set, and spans are matched against it by id. Spans
        // with no element never match here, so they appear only in the root sheet.
        var subtree = _model.Systems.ElementsUnder(element).Select(each => each.DbId).ToHashSet();
        return new(_model.Systems.FullNumber(element),
                  Records(span => span.Element is { } spanElement && subtree.Contains(spanElement.DbId)),
                  SheetsOf(_model.Systems.ChildrenOf(element)));
    }

    private ImmutableArray<AsuCableJournalRecord> Records(Func<CableSpan, bool> takes)
    {
        var records = ImmutableArray.CreateBuilder<AsuCableJournalRecord>();
        foreach (var line in _lines)
        {
            // A line gets its title record just before its first taken span, and a line with no
            // taken span adds nothing. For example, if spans 0 and 2 are taken and span 1 is not,
            // the records are Title, Cable(0), Cable(2).
            var hasRecord = false;
            for (var i = 0; i < line.Spans.Length; i++)
            {
                var span = line.Spans[i];
                if (!takes(span)) continue;
                if (!hasRecord)
                {
                    records.Add(AsuCableJournalRecord.Title(line));
                    hasRecord = true;
                }
                // The span's index in its line goes into the record. The length lookup may give
                // null for a key, and that null is passed on as is.
                records.Add(AsuCableJournalRecord.Cable(line, i, _lengths(span.Key)));
            }
        }
        return records.ToImmutable();
    }
}
