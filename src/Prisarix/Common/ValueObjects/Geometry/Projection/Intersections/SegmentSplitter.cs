/*
 * Lazily turns one edge and its split parameters into consecutive 3D segments. SegmentsEnumerable
 * stores the splitting and a cancellation token and gives `foreach` a new SegmentsEnumerator. The
 * enumerator walks adjacent parameter pairs, interpolates each pair between the edge's start and
 * end, and yields a segment tagged with the edge's mesh id.
 */
using System.Numerics;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal static class SegmentSplitter {

    public static SegmentsEnumerable SplitEdgesAtIntersectionsAsEnumerable(in EdgeSplitting edgeSplitting, CancellationToken cancellationToken) => new(in edgeSplitting, cancellationToken);

    public readonly struct SegmentsEnumerable {

        private readonly EdgeSplitting _edgeSplitting;
        private readonly CancellationToken _cancellationToken;

        public SegmentsEnumerable(in EdgeSplitting edgeSplitting, CancellationToken cancellationToken) {
            _edgeSplitting     = edgeSplitting;
            _cancellationToken = cancellationToken;
        }

        public SegmentsEnumerator GetEnumerator() => new(in _edgeSplitting, _cancellationToken);
        
    }
    
    /// <summary>
    /// This is a mutable struct, so copying it also copies the current position.
    /// </summary>
    public struct SegmentsEnumerator {

        private readonly EdgeSplitting _edgeSplitting;
        private int _paramIndex; // Индекс текущего параметра
        private readonly int _count;
        private readonly Vector3 _start;
        private readonly Vector3 _end;
        private readonly int _meshId;
        private readonly float _edgeLen;

        private readonly CancellationToken _cancellationToken;
        
        public Segment Current { get; private set; }

        public SegmentsEnumerator(in EdgeSplitting edgeSplitting, CancellationToken cancellationToken) {
            
            _cancellationToken = cancellationToken;
            _edgeSplitting     = edgeSplitting;
            _paramIndex        = 0;
            // The count is read once. With fewer than two parameters the loop never runs and
            // nothing is yielded.
            _count             = edgeSplitting.Params.Count;
            var edge = edgeSplitting.Edge;
            _start = edge.Start;
            _end = edge.End;
            _meshId = edge.MeshId;
            // The length is computed once, so every MoveNext call can reject an edge shorter than
            // 1e-7 without recomputing it.
            _edgeLen = Vector3.Distance(_start, _end);
            Current = default;
        }

        public bool MoveNext() {
            
            // Проверка ребра на минимальную длину
            if (_edgeLen < 1e-07f) return false;
            
            // Parameters [0, 0.5, 0.5, 1] give the pairs (0, 0.5), (0.5, 0.5) and (0.5, 1). The
            // middle pair is skipped, so two segments are yielded.
            while (_paramIndex < _count - 1) {
                _cancellationToken.ThrowIfCancellationRequested();
                
                // Получаем текущий параметр и параметр для следующей точки
                var t1 = _edgeSplitting.Params[_paramIndex];
                var t2 = _edgeSplitting.Params[_paramIndex + 1];
                // The index is advanced before the skip checks, so each `continue` moves on to the
                // next pair instead of retesting the same one.
                _paramIndex++;
                
                // Пропускаем дубликаты параметров (P1 == P2)
                if (t1.Equals(t2)) continue;
                
                // Вычисление float координат точек на ребре
                var p1Float = Vector3.Lerp(_start, _end, t1);
                var p2Float = Vector3.Lerp(_start, _end, t2);

                // Проверка сегментов на минимальную длину
                if (Vector3.Distance(p1Float, p2Float) < 1e-07f) continue;

                // Сегмент подходит
                Current = new(p1Float, p2Float, _meshId);
                return true;
            }

            return false; // Более ничего нет            
        }
    }
}
