using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

using Silhouette;
using Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Параллельный поиск пересечений кривых
/// </summary>
internal sealed class ParallelIntersectionFinder : IIntersectionFinder {
    
    /// <summary>
    /// Выполняет параллельный поиск всех точек пересечения для списка кривых.
    /// </summary>
    /// <param name="edges">Список кривых для анализа пересечений.</param>
    /// <param name="cancellationToken">Токен отмены операций.</param>
    public SilhouetteSplitting SplitSilhouetteByIntersections(ClassifiedProjectedEdges edges, CancellationToken cancellationToken = default) {
        
        var silhouette = edges.Silhouette;
        // An empty silhouette or invalid bounds yields an empty result without any intersection
        // work.
        if (silhouette.Count == 0) return SilhouetteSplitting.Empty;
    
        var totalBounds = BoundingBox.FromEdges(silhouette.AsReadOnlySpan());
        if (!totalBounds.IsValid) {
            return SilhouetteSplitting.Empty;
        }

        using var allEdgeParams = new ParametersCollector<EdgeParam>();
        
        // Collinear overlaps are collected first, because the intersection tests reject parallel
        // pairs.
        CollinearOverlapFinder.FindAndSplit(edges, allEdgeParams, cancellationToken);
        
        // Используем ref readonly чтобы избежать копирования BoundingBox
        if (!IntersectionGridBuilder.TryGetGridDivisionParameters(edges.Silhouette, in totalBounds, out var gridParameters)) {
            // Число рёбер слишком мало для построения грида
            return BruteForce(edges, allEdgeParams, cancellationToken);
        }

        using var grid = IntersectionGridBuilder.Build(edges, in gridParameters, in totalBounds);

        // nonSilhouette обрабатываются только при построении грида, после этого пока они нам не нужны
        edges.DisposeNonSilhouette();

        ProcessIntersectionsCpu(grid, edges, allEdgeParams, cancellationToken);

        // Строим SilhouetteSplitting по собранным параметрам
        using var allParamsData = allEdgeParams.Build();
        // Building the splitting from the collected params must happen before allParamsData and
        // the grid are disposed at the end of scope.
        return SilhouetteSplitting.Build(ref edges.SilhouetteRef(), allParamsData, cancellationToken);
    }
    
    /// <summary>
    /// Компактная информация о ячейке - содержит адреса (указатели) массивов индексов
    /// и информацию для Ownership-фильтра
    /// </summary>
    internal readonly unsafe struct CellEdgeIndices(int* indices, int count) {

        public readonly unsafe int* Indices = indices;
        public readonly int Count = count;

        public unsafe ReadOnlySpan<int> AsSpan() => new ReadOnlySpan<int>(Indices, Count);

    }

    internal readonly struct CellEntry(in CellEdgeIndices silhouette, in CellEdgeIndices nonSilhouette, in OwnerCellParams ownerCell) {

        public readonly CellEdgeIndices Silhouette = silhouette;
        public readonly CellEdgeIndices NonSilhouette = nonSilhouette;

        /// <summary>
        /// Параметры ownership
        /// </summary>
        public readonly OwnerCellParams OwnerCell = ownerCell;
    }


    /// <summary>
    /// Эpsilon для ownership-проверки - расширяет границы ячейки для пограничных пересечений
    /// Значение должно быть больше 2*SpatialEpsilonSquared, в текущем решении SpatialEpsilonSq = 0.00001*0.00001
    /// </summary>
    internal readonly struct OwnerCellParams(float minX, float minY, float maxX, float maxY) {

        private const float BoundaryEpsilon = 0.0001f;
    
        private readonly float _minX = minX - BoundaryEpsilon;
        private readonly float _minY = minY - BoundaryEpsilon;
        private readonly float _maxX = maxX + BoundaryEpsilon;
        private readonly float _maxY = maxY + BoundaryEpsilon;
        /// <summary>
        /// A default-constructed instance has _enabled false and therefore owns every point.
        /// </summary>
        private readonly bool _enabled = true;
   
        /// <summary>
        /// Точка принадлежит этой ячейке (т.е. эта ячейка - "владелец" этой точки)
        /// Проверка по полуоткрытому интервалу [min, max), границы которого расширены на BoundaryEpsilon.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool IsOwner(float px, float py) => !_enabled || (px >= _minX && px < _maxX && py >= _minY && py < _maxY);

    }

    /// <summary>
    /// Размер арены памяти для каждого потока
    /// </summary>
    private const int PerThreadArenaBytes = 65536;

    private static void ProcessIntersectionsCpu(IntersectionGridBuilder.IntersectionGrid grid, ClassifiedProjectedEdges allEdges, ParametersCollector<EdgeParam> allEdgeParams, CancellationToken cancellationToken) {
        // Partitioner.Create hands each worker contiguous index ranges instead of single cells, to
        // cut scheduling overhead.
        if (grid.CellCount == 0) return;
            
        // Параллельный перебор ячеек через Parallel.ForEach с Partitioner.
        // localInit создаёт для каждого потока-воркера свой thread-local Params и свой NativeArena,
        // которые используются во всех итерациях, выполняемых этим воркером.
        Parallel.ForEach(
            Partitioner.Create(0, grid.CellCount),
            new ParallelOptions { CancellationToken = cancellationToken },
            localInit: () => (allEdgeParams.CreateBuffer(), new NativeArena(PerThreadArenaBytes)),
            body: (range, _, tls) => {
            
                CellProcessor.Process(range.Item1, range.Item2, grid, allEdges, ref tls.Item1.List, tls.Item2, cancellationToken);

                // Сбрасываем на 0 всегда, у нас только одна точка выхода в Parallel.For
                tls.Item2.Reset();

                // Возвращаем Params в реальный struct
                return tls;
            },
            localFinally: (tls) => {
                // Вызывается один раз на поток-воркер после завершения его работы.
                // tls - это кортеж (Params, NativeArena), созданный localInit в начале выполнения Parallel.ForEach.
                // Хотя локальная переменная tls удаляется, но list Params остается
                tls.Item2.Dispose(); // Больше не используется
            }
        );
    }

    /// <summary>
    /// O(n*m) scan of every silhouette pair plus every silhouette/non-silhouette pair, used when no
    /// grid is built.
    /// </summary>
    internal static SilhouetteSplitting BruteForce(ClassifiedProjectedEdges edges, ParametersCollector<EdgeParam> allEdgeParams, CancellationToken cancellationToken) {
      
        var buffer = allEdgeParams.CreateBuffer();
        for (var i = 0; i < edges.Silhouette.Count; i++) {
            // Checking cancellation only when the index is a multiple of 64 keeps the token check
            // off most iterations.
            if ((i & 63) == 0) cancellationToken.ThrowIfCancellationRequested();
            var edgeA = CellProcessor.GetDecomposedEdge(edges.Silhouette[i]);
            // Starting at j = i + 1 tests each unordered pair once and never tests an edge against
            // itself.
            for (var j = i + 1; j < edges.Silhouette.Count; j++) {
                if ((j & 63) == 0) cancellationToken.ThrowIfCancellationRequested();
                var edgeB = CellProcessor.GetDecomposedEdge(edges.Silhouette[j]);
                if (IntersectionTester.TryIntersectAndCheckParams(edgeA, edgeB, out var t, out var u)) {
                    CellProcessor.AddEdgeParam(ref buffer.List, i, t);
                    CellProcessor.AddEdgeParam(ref buffer.List, j, u);
                }
            }
            for (var j = 0; j < edges.NonSilhouette.Count; j++) {
                if ((j & 63) == 0) cancellationToken.ThrowIfCancellationRequested();
                var edgeB = CellProcessor.GetDecomposedEdge(edges.NonSilhouette[j]);
                // Only the silhouette edge is split; the parameter on the non-silhouette edge is
                // discarded.
                if (IntersectionTester.TryIntersectAndCheckParams(edgeA, edgeB, out var t, out _)) {
                    CellProcessor.AddEdgeParam(ref buffer.List, i, t);
                }
            }   
        }
        
        using var allParamsData = allEdgeParams.Build();
        return SilhouetteSplitting.Build(ref edges.SilhouetteRef(), allParamsData, cancellationToken);
    }

}
