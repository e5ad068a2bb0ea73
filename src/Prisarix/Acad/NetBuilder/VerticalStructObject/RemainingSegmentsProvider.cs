/*
 * Assigns existing child segments of a vertical trace to the gaps between consecutive height
 * levels, producing one entry per gap, holding either a reused segment or null. A gap counts as
 * cutting when some pipe appears at both of its levels. Cutting gaps take cutting segments in
 * order. Other gaps take the remaining segments in order.
 * TryGetNextNotCuttingSegmentWithoutChanges looks ahead for the next segment whose heights exactly
 * fit a later non-cutting gap, so that segment lands there and the segments before it fill the
 * earlier gaps. With at least two levels, every loop pass adds exactly one entry, so the result
 * has heightLevels.Count - 1 items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder.VerticalStructObject;

public sealed class RemainingSegmentsProvider : IRemainingSegmentsProvider
{
    public IReadOnlyList<IVerticalStructSegment?> GetRemainingSegments(
        IAcadObject verticalTrace,
        IReadOnlyList<AcadHeightLevel> heightLevels)
    {
        ThrowIf.Argument.IsNull(heightLevels);
        ThrowIf.Argument.IsNull(verticalTrace);

        // With fewer than two levels there is no gap to fill, so the result is empty.
        if (heightLevels.Count < 2)
        {
            return Array.Empty<IVerticalStructSegment>();
        }

        var cuttingSegments = verticalTrace.GetChildren<IVerticalStructCuttingSegment>();
        // Except removes anything already returned as a cutting segment, so the two lists do not
        // share items.
        var notCuttingSegments = verticalTrace
            .GetChildren<IVerticalStructSegment>()
            .Except(cuttingSegments)
            .ToList();

        // With no non-cutting segments, every gap gets null, including cutting gaps, even when
        // cutting segments exist.
        if (notCuttingSegments.IsEmpty())
        {
            return Enumerable
                .Range(0, heightLevels.Count - 1)
                .Select(_ => (IVerticalStructSegment?)null)
                .ToList();
        }

        var remainingSegments = new List<IVerticalStructSegment?>(heightLevels.Count - 1);

        int usedNotCuttingIndex = 0, usedCuttingIndex = 0;

        // This is the first lookahead, from segment 0 and gap 0. When it finds no match, both
        // indices are int.MaxValue.
        var (notCuttingIndex, maxPossibleUsedNotCuttingIndex) = TryGetNextNotCuttingSegmentWithoutChanges(notCuttingSegments, heightLevels, 0, 0);

        for (int levelIndex = 0; levelIndex < heightLevels.Count - 1; levelIndex++)
        {
            if (IsCuttingLevel(heightLevels, levelIndex))
            {
                if (usedCuttingIndex < cuttingSegments.Count)
                {
                    remainingSegments.Add(cuttingSegments[usedCuttingIndex]);
                    usedCuttingIndex++;
                    continue;
                }

                remainingSegments.Add(null);
                continue;
            }

            // Once every non-cutting segment has been used, the remaining non-cutting gaps stay
            // empty.
            if (usedNotCuttingIndex >= notCuttingSegments.Count)
            {
                remainingSegments.Add(null);
                continue;
            }

            // This gap is where the looked-ahead segment fits. The segment is placed here and
            // marked used along with all before it, then the search restarts from the next segment
            // and the next gap. With the Null result this test never passes.
            if (levelIndex >= maxPossibleUsedNotCuttingIndex)
            {
                remainingSegments.Add(notCuttingSegments[notCuttingIndex]);
                usedNotCuttingIndex = notCuttingIndex + 1;
                (notCuttingIndex, maxPossibleUsedNotCuttingIndex) = TryGetNextNotCuttingSegmentWithoutChanges(notCuttingSegments, heightLevels, usedNotCuttingIndex, levelIndex + 1);
                continue;
            }

            // Segments that come before the matched one fill the earlier gaps in order. After a
            // failed lookahead, notCuttingIndex is int.MaxValue, so all leftover segments are
            // placed in order from here.
            if (usedNotCuttingIndex < notCuttingIndex)
            {
                remainingSegments.Add(notCuttingSegments[usedNotCuttingIndex]);
                usedNotCuttingIndex++;
                continue;
            }

            // Segment 0 is placed at the first non-cutting gap even when its exact fit lies
            // further down, and the lookahead restarts from segment 1.
            if (usedNotCuttingIndex == 0 && notCuttingIndex == 0)
            {
                remainingSegments.Add(notCuttingSegments[notCuttingIndex]);
                usedNotCuttingIndex = notCuttingIndex + 1;
                (notCuttingIndex, maxPossibleUsedNotCuttingIndex) = TryGetNextNotCuttingSegmentWithoutChanges(notCuttingSegments, heightLevels, usedNotCuttingIndex, levelIndex + 1);
                continue;
            }

            remainingSegments.Add(null);
        }

        return remainingSegments;
    }

    /// <summary>
    /// Walks gaps from levelIndex and segments from segmentIndex. It returns the first pair where
    /// the segment's HeightUp and HeightDown equal the gap's two levels within 1e-5 and the gap is
    /// not cutting. A matching cutting gap is skipped. A gap whose top lies above the segment's top
    /// advances the gap. Any other mismatch advances to the next segment at the same gap.
    /// </summary>
    private SegmentWithoutChangesIndices TryGetNextNotCuttingSegmentWithoutChanges(
        IReadOnlyList<IVerticalStructSegment> segments,
        IReadOnlyList<AcadHeightLevel> heightLevels,
        int segmentIndex,
        int levelIndex)
    {
        if (segmentIndex >= segments.Count)
        {
            return SegmentWithoutChangesIndices.Null;
        }

        var segment = segments[segmentIndex];

        var levelIndexLocal = levelIndex;
        while (levelIndexLocal < heightLevels.Count - 1)
        {
            if (segment.HeightUp.EqualsWithEpsilon(heightLevels[levelIndexLocal].Level, 0.00001)
                && segment.HeightDown.EqualsWithEpsilon(heightLevels[levelIndexLocal + 1].Level, 0.00001))
            {
                if (IsCuttingLevel(heightLevels, levelIndexLocal))
                {
                    levelIndexLocal++;
                    continue;
                }

                return new(segmentIndex, levelIndexLocal);
            }

            if (heightLevels[levelIndexLocal].Level.Greater(segment.HeightUp, 0.00001))
            {
                levelIndexLocal++;
                continue;
            }

            segmentIndex++;
            if (segmentIndex >= segments.Count)
            {
                return SegmentWithoutChangesIndices.Null;
            }

            segment = segments[segmentIndex];
        }

        return SegmentWithoutChangesIndices.Null;
    }

    private record struct SegmentWithoutChangesIndices(int SegmentIndex, int LevelIndex)
    {
        /// <summary>
        /// Both fields are int.MaxValue, so the caller's levelIndex &gt;= LevelIndex test never
        /// fires and usedNotCuttingIndex &lt; SegmentIndex always holds.
        /// </summary>
        internal static readonly SegmentWithoutChangesIndices Null = new(int.MaxValue, int.MaxValue);
    }

    /// <summary>
    /// An index at or past the last gap counts as not cutting.
    /// </summary>
    private bool IsCuttingLevel(
        IReadOnlyList<AcadHeightLevel> heightLevels,
        int levelIndex)
    {
        if (levelIndex >= heightLevels.Count - 1)
        {
            return false;
        }

        var upperDevices = heightLevels[levelIndex].LevelPipes.Select(level => level.Pipe).WhereNotNull();
        var lowerDevices = heightLevels[levelIndex + 1].LevelPipes.Select(level => level.Pipe).WhereNotNull();

        return upperDevices.Intersect(lowerDevices).Any();
    }
}
