/*
 * Reads and edits one row's cable line and span through ProjectCables. For returns a factory that
 * checks its dependencies once and then builds a separate CableFields, with its own cache, for
 * each row. Every getter goes through Find, which looks up the row's line and span in the current
 * lines and keeps the pair. Each setter does nothing when the line or span is missing or the value
 * is unchanged; otherwise it writes through ProjectCables and drops the cache so the next read
 * sees the new lines. Route lengths come from the counts' Routes, which may be null.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using static System.Globalization.CultureInfo;
using static System.Math;
using static System.StringComparison;

namespace Prisarix.ASU.ProjectEditor.Cables;

/// <summary>One cable row's values, read from the project's cable lines.</summary>
public sealed class CableFields
{
    private readonly ProjectCables _cables;
    private readonly ICableDialogs _dialogs;
    private readonly RowCable _row;
    private readonly CableRoutes _routes;
    /// <summary>
    /// Cached lookup result: null until the first Find, and null again after any setter writes.
    /// </summary>
    private Found? _found;

    private CableFields(ProjectCables cables, ICableDialogs dialogs, RowCable row, CableRoutes routes)
    {
        _cables = cables;
        _dialogs = dialogs;
        _row = row;
        _routes = routes;
    }

    public static Func<RowCable, CableFields> For(ProjectCables cables, ICableDialogs dialogs, IProjectCables counts)
    {
        Guard.ThrowIf.Argument.IsNull(cables);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        Guard.ThrowIf.Argument.IsNull(counts);

        // The constructor is private, so these checks cover every instance; counts.Routes is read
        // each time the factory builds a row.
        return row => new CableFields(cables, dialogs, row, counts.Routes);
    }

    public bool ShowsLine => Find().Line is not null;

    public bool ShowsSpan => Find().Span is not null;

    public IDbObject? Cable
    {
        get => Find().Line?.Cable;
        set
        {
            var line = Find().Line;
            // Cables are compared by reference, so assigning the same object writes nothing, while
            // an equal but distinct object is still written.
            if (line is null || ReferenceEquals(line.Cable, value))
            {
                return;
            }

            _cables.SetCable(ImmutableArray.Create(line.Key), value);
            _found = null;
        }
    }

    public string Marking
    {
        get => Find().Line?.Head.Marking ?? string.Empty;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            var line = Find().Line;
            // The incoming text is compared after trimming, so " A1 " over "A1" writes nothing;
            // when it differs, the text given to SetMarking is the value as passed.
            if (line is null || value.Trim() == line.Head.Marking)
            {
                return;
            }

            _cables.SetMarking(line.Key, value);
            _found = null;
        }
    }

    public bool InSpecification
    {
        get => Find().Line?.InSpecification ?? true;
        set
        {
            var line = Find().Line;
            if (line is null || line.InSpecification == value)
            {
                return;
            }

            _cables.SetInSpecification(line.Key, value);
            _found = null;
        }
    }

    /// <summary>
    /// NumberOf is given the span's position in its line, so the number follows the index found by
    /// Read rather than the span key.
    /// </summary>
    public string Number => Find().Span is { } span ? span.Line.NumberOf(span.Index) : string.Empty;

    public double ManualLength
    {
        get => Find().Span?.Cable.Manual.Metres ?? 0;
        set
        {
            if (Find().Span is not { } span)
            {
                return;
            }

            // The with copy changes only Metres and keeps OnlyByHand, so ManualLength and
            // LengthFixed each change their own field of the same Manual value.
            _cables.SetManualLength(span.Cable.Key, span.Cable.Manual with { Metres = value });
            _found = null;
        }
    }

    /// <summary>The counted route length in metres, or empty when the span has no counted route.</summary>
    public string RoutedLength =>
        Find().Span is { } span
            && _routes?.Of(span.Cable.Key) is { State: SpanRouteState.Counted } route
                ? Metres(route.LengthMm)
                : string.Empty;

    /// <summary>
    /// Shown whenever the route has an estimate, whether or not the route is in the Counted state.
    /// </summary>
    public string EstimatedLength =>
        Find().Span is { } span && _routes?.Of(span.Cable.Key) is { EstimatedMm: { } mm } ? Metres(mm) : string.Empty;

    /// <summary>
    /// Uses the current culture's short date and time pattern "g"; the time belongs to the whole
    /// route count, so every span row shows the same value.
    /// </summary>
    public string CountedAt =>
        Find().Span is not null && _routes is not null ? _routes.At.ToString("g", CultureInfo.CurrentCulture) : string.Empty;

    public bool LengthFixed
    {
        get => Find().Span?.Cable.Manual.OnlyByHand ?? false;
        set
        {
            if (Find().Span is not { } span)
            {
                return;
            }

            _cables.SetManualLength(span.Cable.Key, span.Cable.Manual with { OnlyByHand = value });
            _found = null;
        }
    }

    public ElWire? PickCable()
    {
        return _dialogs.PickCable(Cable);
    }

    private static string Metres(double millimetres)
    {
        // Millimetres to metres rounded to two places, e.g. 12367 → 12.367 → 12.37, written with
        // the current culture's decimal separator.
        return Round(millimetres / 1000, 2).ToString(CultureInfo.CurrentCulture);
    }

    private Found Find()
    {
        return _found ??= Read();
    }

    private Found Read()
    {
        var lines = _cables.Lines();
        // The line is matched by key only; a row without a line key, or whose key is no longer
        // among the lines, gets a null Line.
        var line = _row.Line is { } lineKey ? lines.FirstOrDefault(each => each.Key == lineKey) : null;
        if (_row.Span is not { } spanKey)
        {
            return new Found(line, null);
        }

        // The span is searched across all lines, not only the row's own line, and the first match
        // is taken; its line and index are kept so Number and Cable can reach it.
        foreach (var attempt in lines)
        {
            for (var index = 0; index < attempt.Spans.Length; index++)
            {
                if (attempt.Spans[index].Key == spanKey)
                {
                    return new Found(line, new SpanOnLine(attempt, index));
                }
            }
        }

        return new Found(line, null);
    }

    private sealed record Found(CableLine? Line, SpanOnLine? Span);

    private sealed record SpanOnLine(CableLine Line, int Index)
    {
        /// <summary>
        /// Indexes the CableLine captured by Read, so it shows that line as it stood at lookup.
        /// </summary>
        public CableSpan Cable => Line.Spans[Index];
    }
}
