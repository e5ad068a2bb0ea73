/*
 * Joins directed isoline segments, each running from one edge key to another, into polylines of
 * points looked up by edge key. The constructor indexes segments by start edge and records the
 * edges that segments end on. Stitch first walks open chains, then closed loops. A used flag per
 * segment is shared by both passes, so no segment is followed twice.
 */
using System.Collections.Generic;
using System.Windows;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Isolines
{
    /// <summary>
    /// Склейка разрозненных сегментов изолинии в цепочки вершин одного уровня изобар.
    /// </summary>
    internal sealed class ContourStitcher
    {
        /// <summary>
        /// Indexing runs once, here. Stitch should be called once, because the used flags are never
        /// reset: a second call finds every segment taken and returns no contours.
        /// </summary>
        public ContourStitcher(IReadOnlyList<Segment> segments, IReadOnlyDictionary<long, Point> points)
        {
            Guard.ThrowIf.Argument.IsNull(segments, nameof(segments));
            Guard.ThrowIf.Argument.IsNull(points, nameof(points));
            _segments = segments;
            _points = points;
            _outgoingSegmentByStartEdge = new Dictionary<long, int>(segments.Count);
            _edgesWithIncomingSegment = new HashSet<long>(segments.Count);
            _segmentUsed = new bool[segments.Count];
            IndexSegments();
        }

        public IsolineLevelLoops2D Stitch()
        {
            // No segments gives the shared empty result instead of a new list.
            if (_segments.Count == 0)
            {
                return IsolineLevelLoops2D.Empty;
            }

            var contourBuilder = ConstantList.CreateBuilder<IsolineLevelContour2D>(0);

            // A start edge that no segment ends on begins an open chain. Walking from it means the
            // chain is taken whole, not from a middle segment.
            foreach (var (startEdge, segmentIndex) in _outgoingSegmentByStartEdge)
            {
                if (_edgesWithIncomingSegment.Contains(startEdge))
                {
                    continue;
                }

                if (_segmentUsed[segmentIndex])
                {
                    continue;
                }

                contourBuilder.Add(WalkDirected(startEdge));
            }

            // Segments still unused here form cycles. A walk returns to its own start edge, whose
            // segment is now used, so the loop closes with its first point repeated. For example,
            // A→B, B→C, C→A gives A, B, C, A.
            for (var i = 0; i < _segments.Count; i++)
            {
                if (!_segmentUsed[i])
                {
                    contourBuilder.Add(WalkDirected(_segments[i].FromEdge));
                }
            }

            return new IsolineLevelLoops2D(contourBuilder.MoveToConstant());
        }

        private void IndexSegments()
        {
            for (var index = 0; index < _segments.Count; index++)
            {
                var segment = _segments[index];
                // TryAdd keeps only the first segment listed for a given start edge.
                _outgoingSegmentByStartEdge.TryAdd(segment.FromEdge, index);
                _edgesWithIncomingSegment.Add(segment.ToEdge);
            }
        }

        private IsolineLevelContour2D WalkDirected(long startEdge)
        {
            // A contour starts with the start edge's point and gains one point per segment
            // followed. Every edge key reached must exist in the point map.
            var points = ConstantList.CreateBuilder<Point>(0);
            points.Add(_points[startEdge]);

            var current = startEdge;
            while (_outgoingSegmentByStartEdge.TryGetValue(current, out var segIndex) && !_segmentUsed[segIndex])
            {
                _segmentUsed[segIndex] = true;
                current = _segments[segIndex].ToEdge;
                points.Add(_points[current]);
            }

            return new IsolineLevelContour2D(points.MoveToConstant());
        }

        private readonly IReadOnlyList<Segment> _segments;
        private readonly IReadOnlyDictionary<long, Point> _points;
        private readonly Dictionary<long, int> _outgoingSegmentByStartEdge;
        private readonly HashSet<long> _edgesWithIncomingSegment;
        private readonly bool[] _segmentUsed;
    }
}
