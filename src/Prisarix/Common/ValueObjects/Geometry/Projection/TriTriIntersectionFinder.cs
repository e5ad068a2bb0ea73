using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Geometry;


namespace Prisarix.Common.ValueObjects.Geometry.Projection
{
    /// <summary>
    ///     Фильтрация пар мешей по AABB и попарное обнаружение пересечений треугольников.
    /// </summary>
    internal static class TriTriIntersectionFinder
    {
        /// <summary>Порог косинуса угла между нормалями для признания компланарности.</summary>
        private const float CoplanarDotThreshold = 0.999f;

        /// <summary>Порог расстояния от вершины до плоскости для признания компланарности.</summary>
        private const float CoplanarDistThreshold = 0.0001f;

        /// <summary>Порог расстояния между вершинами для определения общего ребра или грани.</summary>
        private const float SharedVertexEps = 1e-6f;

        /// <summary>Максимальное количество треугольников в терминальном узле BVH-дерева.</summary>
        private const int BvhLeafSize = 8;

        /// <summary>
        ///     Минимально необходимое колоичество треугольников в мешах для построения BVH дерева.
        ///     Для меньших мешей используется простое перечисление всех пар треугольников.
        /// </summary>
        private const int BvhThreshold = 512;

        /// <summary>Количество пространственных бакетов для группировки мешей.</summary>
        private const int SpatialBucketCount = 8;

        /// <summary>Лимит на общее количество треугольников в пакете.</summary>
        private const int MaxBatchTriBudget = 25_000_000;

        /// <summary>
        ///     Маска для проверки отмены операции в цикле перебора треугольников.
        ///     Используется для того, чтобы не проверять отмену на каждой итерации,
        ///     а делать это реже, что снижает накладные расходы на проверку.
        /// </summary>
        private const int BruteForceCancellationCheckMask = 255;

        /// <summary>
        ///     Находит все пересечения треугольников между разными мешами сцены.
        /// </summary>
        /// <param name="scene">Сцена с мешами.</param>
        /// <param name="culledMeshes">
        ///     Маска мешей, исключённых из анализа. Если указанная коллекция пуста,
        ///     то все меши рассматриваются как участвующие в анализе.
        /// </param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        /// <returns>
        ///     Коллекция сегментов, задающих линии пересечения треугольников. Каждый сегмент содержит информацию
        ///     о координатах концов линии пересечения и ссылках на исходные треугольники.
        /// </returns>
        public static ChunkedNativeList<TriTriIntersection> FindIntersections(
            Scene scene, ReadOnlySpan<bool> culledMeshes, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (scene.Meshes.Count < 2)
                return default;

            using var meshInfos = BuildMeshAabbs(scene, culledMeshes, cancellationToken);
            if (meshInfos.Length < 2)
                return default;

            using var candidatePairs = FindOverlappingPairs(in meshInfos, cancellationToken);
            if (candidatePairs.Count == 0)
                return default;

            // Only meshes that appear in at least one overlapping pair are kept. This shrinks
            // later batches and index maps.
            using var participatesByMesh = NativeArray<bool>.Zeroed(meshInfos.Length);
            for (var i = 0; i < candidatePairs.Count; i++)
            {
                var (a, b) = candidatePairs[i];
                participatesByMesh[a] = true;
                participatesByMesh[b] = true;
            }

            // Despite the name, this maps a meshInfos index to a compact participating index, or
            // -1 for a mesh in no pair.
            using var sceneIndexFromMeshIndex = new NativeArray<int>(meshInfos.Length);
            var participatingCount = 0;
            for (var meshIdx = 0; meshIdx < meshInfos.Length; meshIdx++)
                sceneIndexFromMeshIndex[meshIdx] = participatesByMesh[meshIdx]
                    ? participatingCount++
                    : -1;
            if (participatingCount < 2)
                return default;

            using var participatingMeshes = new NativeArray<ParticipatingMeshAabb>(participatingCount);
            var writeIdx = 0;
            for (var meshIdx = 0; meshIdx < meshInfos.Length; meshIdx++)
            {
                if (!participatesByMesh[meshIdx])
                    continue;
                ref readonly var info = ref meshInfos[meshIdx];
                participatingMeshes[writeIdx++] = new ParticipatingMeshAabb(
                    info.AabbMin, info.AabbMax, info.TriCount, info.MeshId, info.SceneMeshIndex);
            }

            // Pairs are rewritten into compact indices. Both ends are always participating, so -1
            // never appears here.
            using var compactCandidatePairs = new NativeList<(int, int)>(candidatePairs.Count);
            for (var i = 0; i < candidatePairs.Count; i++)
            {
                var (origA, origB) = candidatePairs[i];
                var compactA = sceneIndexFromMeshIndex[origA];
                var compactB = sceneIndexFromMeshIndex[origB];
                var pair = (compactA, compactB);
                compactCandidatePairs.Add(in pair);
            }

            return ProcessPairsBatched(scene, in participatingMeshes, in compactCandidatePairs, cancellationToken);
        }

        /// <summary>
        ///     Обрабатывает все кандидатные пары мешей, разбивая их на пакеты.
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         Пакеты формируются по двум правилам:
        ///     </para>
        ///     <list type="number">
        ///         <item>
        ///             <term>По бюджету треугольников.</term>
        ///             <description>
        ///                 Каждый пакет содержит не более <see cref="MaxBatchTriBudget" /> треугольников,
        ///                 чтобы ограничить потребление памяти при построении BVH-деревьев.
        ///             </description>
        ///         </item>
        ///         <item>
        ///             <term>По пространственной близости.</term>
        ///             <description>
        ///                 Меши распределяются по бакетам по положению центроида AABB вдоль доминирующей оси.
        ///                 Пары мешей из одного бакета обрабатываются пакетом этого бакета, а пары мешей
        ///                 из разных бакетов — отдельными пакетами для каждой пары бакетов.
        ///             </description>
        ///         </item>
        ///     </list>
        ///     <para>
        ///         После формирования пакетов подсчитываются пересечения треугольников в каждом пакете
        ///         с использованием переданных пар мешей.
        ///     </para>
        /// </remarks>
        private static ChunkedNativeList<TriTriIntersection> ProcessPairsBatched(
            Scene scene,
            in NativeArray<ParticipatingMeshAabb> participatingMeshes,
            in NativeList<(int, int)> pairs,
            CancellationToken cancellationToken)
        {
            var meshCount = participatingMeshes.Length;
            var totalParticipatingTris = 0L;
            for (var i = 0; i < meshCount; i++)
                totalParticipatingTris += participatingMeshes[i].TriCount;

            // If all participating meshes fit in the budget, one batch covers every pair and
            // spatial bucketing is skipped.
            if (totalParticipatingTris <= MaxBatchTriBudget)
            {
                var meshes = new List<int>(meshCount);
                for (var i = 0; i < meshCount; i++)
                    meshes.Add(i);

                var allPairs = new List<(int, int)>(pairs.Count);
                for (var i = 0; i < pairs.Count; i++)
                    allPairs.Add(pairs[i]);

                using var cumulative = new ChunkedNativeList<TriTriIntersection>();
                ProcessSingleBatch(
                    scene, in participatingMeshes,
                    meshes, allPairs, ref AsRef(in cumulative), cancellationToken);
                return cumulative.Move();
            }

            var axis = PickDominantAxisFromCentroids(in participatingMeshes);
            var centroidMin = float.MaxValue;
            var centroidMax = float.MinValue;
            for (var i = 0; i < meshCount; i++)
            {
                var c = AabbCenter(in participatingMeshes[i], axis);
                if (c < centroidMin) centroidMin = c;
                if (c > centroidMax) centroidMax = c;
            }

            using var meshBucket = new NativeArray<int>(meshCount);
            var range = centroidMax - centroidMin;
            for (var i = 0; i < meshCount; i++)
            {
                // When all centroids coincide along the axis, range is 0. Everything goes to
                // bucket 0, which avoids dividing by zero.
                if (range <= 0f)
                {
                    meshBucket[i] = 0;
                    continue;
                }

                var c = AabbCenter(in participatingMeshes[i], axis);
                var norm = (c - centroidMin) / range;
                // The position is normalized to [0, 1] and scaled to the bucket count. With 8
                // buckets, norm = 0.5 gives bucket 4, and norm = 1 (the max centroid) would give
                // 8, which is clamped to 7.
                var idx = (int)(norm * SpatialBucketCount);
                if (idx >= SpatialBucketCount) idx = SpatialBucketCount - 1;
                if (idx < 0) idx = 0;
                meshBucket[i] = idx;
            }

            var bucketedPairs = new List<List<(int, int)>>(SpatialBucketCount);
            for (var i = 0; i < SpatialBucketCount; i++)
                bucketedPairs.Add([]);

            var crossPairs = new Dictionary<(int, int), List<(int, int)>>();
            for (var k = 0; k < pairs.Count; k++)
            {
                var (meshA, meshB) = pairs[k];
                var bucketA = meshBucket[meshA];
                var bucketB = meshBucket[meshB];

                if (bucketA == bucketB)
                {
                    bucketedPairs[bucketA].Add((meshA, meshB));
                    continue;
                }

                // Cross-bucket pairs are keyed by the unordered bucket pair, so (2, 5) and (5, 2)
                // share one batch.
                var (lo, hi) = bucketA < bucketB ? (bucketA, bucketB) : (bucketB, bucketA);
                if (!crossPairs.TryGetValue((lo, hi), out var perBucketPairList))
                {
                    perBucketPairList = [];
                    crossPairs[(lo, hi)] = perBucketPairList;
                }

                perBucketPairList.Add((meshA, meshB));
            }

            using var flattenedResults = new ChunkedNativeList<TriTriIntersection>();

            for (var b = 0; b < SpatialBucketCount; b++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var batchPairs = bucketedPairs[b];
                if (batchPairs.Count == 0) continue;

                var batchMeshes = new List<int>();
                for (var meshIdx = 0; meshIdx < meshCount; meshIdx++)
                    if (meshBucket[meshIdx] == b)
                        batchMeshes.Add(meshIdx);

                ProcessSingleBatchOrSplit(
                    scene, in participatingMeshes,
                    batchMeshes, batchPairs, ref AsRef(in flattenedResults), cancellationToken);
            }

            foreach (var (_, batchPairs) in crossPairs)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var pairMeshes = new HashSet<int>();
                foreach (var (m1, m2) in batchPairs)
                {
                    pairMeshes.Add(m1);
                    pairMeshes.Add(m2);
                }

                var batchMeshes = new List<int>(pairMeshes);
                batchMeshes.Sort();

                ProcessSingleBatchOrSplit(
                    scene, in participatingMeshes,
                    batchMeshes, batchPairs, ref AsRef(in flattenedResults), cancellationToken);
            }

            return flattenedResults.Move();
        }

        /// <summary>
        ///     Возвращает изменяемую ссылку на переданный список.
        /// </summary>
        /// <param name="list">Список, ссылку на который надо вернуть.</param>
        /// <returns>Изменяемая ссылка на переданный список.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static ref ChunkedNativeList<TriTriIntersection> AsRef(in ChunkedNativeList<TriTriIntersection> list)
            => ref Unsafe.AsRef(in list);

        /// <summary>
        ///     Обрабатывает пакет мешей, при необходимости разбивая его на подпакеты до тех пор, пока количество треугольников
        ///     меньше максимально допустимого количества.
        /// </summary>
        /// <param name="scene">Сцена, содержащая все меши.</param>
        /// <param name="participatingMeshes">Массив участвующих мешей с их AABB.</param>
        /// <param name="batchMeshes">Список индексов элементов <paramref name="participatingMeshes" />, вошедших в текущий пакет.</param>
        /// <param name="batchPairs">Список индексов пар в <paramref name="batchMeshes" /></param>
        /// <param name="cumulativeResults">Однопоточный список с накопленными результатами.</param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static void ProcessSingleBatchOrSplit(
            Scene scene,
            in NativeArray<ParticipatingMeshAabb> participatingMeshes,
            List<int> batchMeshes,
            List<(int, int)> batchPairs,
            ref ChunkedNativeList<TriTriIntersection> cumulativeResults,
            CancellationToken cancellationToken)
        {
            var totalTris = 0L;
            for (var i = 0; i < batchMeshes.Count; i++)
                totalTris += participatingMeshes[batchMeshes[i]].TriCount;

            // Подпакет подходит под лимит → обрабатываем цельным пакетом.
            if (totalTris <= MaxBatchTriBudget || batchMeshes.Count <= 2)
            {
                ProcessSingleBatch(
                    scene,
                    in participatingMeshes,
                    batchMeshes,
                    batchPairs,
                    ref cumulativeResults,
                    cancellationToken);
                return;
            }

            // Самые тяжёлые меши первыми → раскладываем по подпакетам в пределах лимита.
            var sortedBatchMeshes = new List<int>(batchMeshes);
            var meshesRef = participatingMeshes;
            // Heaviest meshes are placed first by first-fit, which tends to fill sub-batches more
            // tightly. A single mesh over the budget gets its own sub-batch.
            sortedBatchMeshes.Sort((x, y) => meshesRef[y].TriCount.CompareTo(meshesRef[x].TriCount));

            var meshSubIndex = new Dictionary<int, int>(batchMeshes.Count);
            var subDefinitions = new List<(List<int> Meshes, long Tris)>();
            foreach (var meshIdx in sortedBatchMeshes)
            {
                var triCount = participatingMeshes[meshIdx].TriCount;
                var placed = -1;
                for (var s = 0; s < subDefinitions.Count; s++)
                {
                    if (subDefinitions[s].Tris + triCount > MaxBatchTriBudget)
                        continue;
                    subDefinitions[s].Meshes.Add(meshIdx);
                    // Tuple list elements are copies, so the updated total is written back. The
                    // Meshes list itself is shared by reference.
                    subDefinitions[s] = (subDefinitions[s].Meshes, subDefinitions[s].Tris + triCount);
                    placed = s;
                    break;
                }

                if (placed < 0)
                {
                    subDefinitions.Add(([meshIdx], triCount));
                    placed = subDefinitions.Count - 1;
                }

                meshSubIndex[meshIdx] = placed;
            }

            var pairsBySub = new Dictionary<int, List<(int, int)>>();
            var pairsBetweenSubs = new Dictionary<(int, int), List<(int, int)>>();
            foreach (var pair in batchPairs)
            {
                var meshA = pair.Item1;
                var meshB = pair.Item2;
                var subA = meshSubIndex[meshA];
                var subB = meshSubIndex[meshB];

                if (subA == subB)
                {
                    if (!pairsBySub.TryGetValue(subA, out var list))
                    {
                        list = [];
                        pairsBySub[subA] = list;
                    }

                    list.Add((meshA, meshB));
                }
                else
                {
                    var (lo, hi) = subA < subB ? (subA, subB) : (subB, subA);
                    if (!pairsBetweenSubs.TryGetValue((lo, hi), out var interList))
                    {
                        interList = [];
                        pairsBetweenSubs[(lo, hi)] = interList;
                    }

                    interList.Add((meshA, meshB));
                }
            }

            for (var s = 0; s < subDefinitions.Count; s++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!pairsBySub.TryGetValue(s, out var subPairs) || subPairs.Count == 0)
                    continue;

                ProcessSingleBatch(scene, in participatingMeshes,
                    subDefinitions[s].Meshes, subPairs, ref cumulativeResults, cancellationToken);
            }

            foreach (var ((lo, hi), interPairs) in pairsBetweenSubs)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var localSet = new HashSet<int>();
                foreach (var m in subDefinitions[lo].Item1)
                    localSet.Add(m);
                foreach (var m in subDefinitions[hi].Item1)
                    localSet.Add(m);

                var interSubMeshes = new HashSet<int>();
                foreach (var (m1, m2) in interPairs)
                {
                    interSubMeshes.Add(m1);
                    interSubMeshes.Add(m2);
                }

                // Only meshes that actually appear in cross pairs are kept, so the recursive batch
                // does not load whole sub-batches.
                localSet.IntersectWith(interSubMeshes);

                // When the cross-pair meshes are the whole batch, splitting again cannot shrink it,
                // so each pair is processed as its own two-mesh batch.
                if (localSet.Count == batchMeshes.Count)
                {
                    foreach (var (m1, m2) in interPairs)
                        ProcessSingleBatch(scene, in participatingMeshes,
                            [m1, m2], [(m1, m2)], ref cumulativeResults, cancellationToken);
                    continue;
                }

                var interSubBatchMeshes = new List<int>(localSet);
                interSubBatchMeshes.Sort();

                // Recursion may split again if the cross-pair meshes still exceed the budget.
                ProcessSingleBatchOrSplit(scene, in participatingMeshes,
                    interSubBatchMeshes, interPairs, ref cumulativeResults, cancellationToken);
            }
        }

        /// <summary>
        ///     Для каждого участвующего меша из пакета подсчитывает пересечения треугольников с
        ///     треугольниками всех мешей, сопоставленных с ним, после чего присоединяет их в общему списку
        ///     с накопленными результатами.
        /// </summary>
        /// <param name="scene">Сцена, содержащая все меши.</param>
        /// <param name="participatingMeshes">Массив участвующих мешей с их AABB.</param>
        /// <param name="batchMeshes">Список индексов элементов <paramref name="participatingMeshes" />, вошедших в текущий пакет.</param>
        /// <param name="batchPairs">Список индексов пар в <paramref name="batchMeshes" /></param>
        /// <param name="cumulativeResults">Однопоточный список с накопленными результатами.</param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static void ProcessSingleBatch(
            Scene scene,
            in NativeArray<ParticipatingMeshAabb> participatingMeshes,
            List<int> batchMeshes,
            List<(int, int)> batchPairs,
            ref ChunkedNativeList<TriTriIntersection> cumulativeResults,
            CancellationToken cancellationToken)
        {
            if (batchPairs.Count == 0 || batchMeshes.Count < 2)
                return;

            // Maps a participating index to its position within this batch; -1 marks meshes
            // outside the batch. Pairs must only reference batch meshes.
            using var participatingMeshIndexFromCompactIndex = new NativeArray<int>(participatingMeshes.Length);
            for (var ci = 0; ci < participatingMeshes.Length; ci++)
                participatingMeshIndexFromCompactIndex[ci] = -1;
            for (var bi = 0; bi < batchMeshes.Count; bi++)
                participatingMeshIndexFromCompactIndex[batchMeshes[bi]] = bi;

            using var sceneData = BuildBatchSceneData(scene, in participatingMeshes, batchMeshes, cancellationToken);
            if (sceneData.TriInfos.Length == 0 || sceneData.MeshInfos.Length < 2)
                return;

            using var batchPairsNative = new NativeList<(int, int)>(batchPairs.Count);
            foreach (var (meshA, meshB) in batchPairs)
            {
                var batchMeshA = participatingMeshIndexFromCompactIndex[meshA];
                var batchMeshB = participatingMeshIndexFromCompactIndex[meshB];
                var batchPair = (batchMeshA, batchMeshB);
                batchPairsNative.Add(in batchPair);
            }

            ProcessBatchPairs(sceneData, in batchPairsNative, ref cumulativeResults, cancellationToken);
        }

        /// <summary>
        ///     Выбирает доминирующую ось для пространственной сегментации мешей в пакеты:
        ///     X — если разброс центроидов AABB мешей по X максимальный;
        ///     Y — если разброс центроидов AABB мешей по Y максимальный;
        ///     Z — в остальных случаях.
        /// </summary>
        /// <param name="meshes">Массив участвующих мешей с их AABB.</param>
        private static int PickDominantAxisFromCentroids(in NativeArray<ParticipatingMeshAabb> meshes)
        {
            var minX = float.MaxValue;
            var maxX = float.MinValue;
            var minY = float.MaxValue;
            var maxY = float.MinValue;
            var minZ = float.MaxValue;
            var maxZ = float.MinValue;

            for (var i = 0; i < meshes.Length; i++)
            {
                ref readonly var m = ref meshes[i];
                var cx = (m.AabbMin.X + m.AabbMax.X) * 0.5f;
                var cy = (m.AabbMin.Y + m.AabbMax.Y) * 0.5f;
                var cz = (m.AabbMin.Z + m.AabbMax.Z) * 0.5f;
                if (cx < minX) minX = cx;
                if (cx > maxX) maxX = cx;
                if (cy < minY) minY = cy;
                if (cy > maxY) maxY = cy;
                if (cz < minZ) minZ = cz;
                if (cz > maxZ) maxZ = cz;
            }

            var width = maxX - minX;
            var height = maxY - minY;
            var depth = maxZ - minZ;
            if (width >= height && width >= depth) return 0;
            return height >= depth ? 1 : 2;
        }

        /// <summary>
        ///     Возвращает координату центроида AABB меша по указанной оси.
        /// </summary>
        /// <param name="info">Ссылка на AABB меша.</param>
        /// <param name="axis">Ось, по которой надо вычислить среднюю точку AABB (X: 0, Y: 1, Z: 2).</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float AabbCenter(in ParticipatingMeshAabb info, int axis) => axis switch
        {
            0 => (info.AabbMin.X + info.AabbMax.X) * 0.5f,
            1 => (info.AabbMin.Y + info.AabbMax.Y) * 0.5f,
            _ => (info.AabbMin.Z + info.AabbMax.Z) * 0.5f
        };

        /// <summary>
        ///     Обрабатывает пары мешей, вычисляя пересечения треугольников для каждой пары с использованием многопоточной
        ///     обработки. Для мелких пар используется перечисление всех пар треугольников,
        ///     для крупных — BVH-дереворазбиение одной стороны и обход BVH-дереворазбиени от другой стороны.
        /// </summary>
        /// <param name="sceneData">Вспомогательная структура с данными необходимыми для подсчёта пересечений.</param>
        /// <param name="pairs">Список индексов пар мешей, для которых надо подсчитать пересечения.</param>
        /// <param name="cumulativeResults">Однопоточный список с накопленными результатами.</param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static void ProcessBatchPairs(
            SceneData sceneData,
            in NativeList<(int, int)> pairs,
            ref ChunkedNativeList<TriTriIntersection> cumulativeResults,
            CancellationToken cancellationToken)
        {
            var meshCount = sceneData.MeshInfos.Length;
            var bvhs = NativeArray<TriBvh>.Zeroed(meshCount);
            try
            {
                var sceneData1 = sceneData;
                Parallel.For(0, meshCount, new ParallelOptions { CancellationToken = cancellationToken }, meshIdx =>
                {
                    ref var tris = ref sceneData1.TriInfos;
                    ref var infos = ref sceneData1.MeshInfos;
                    // BVHs are built only for meshes with at least BvhThreshold triangles. The
                    // others stay default (zeroed), and both the pair loop and Dispose depend on
                    // that.
                    if (infos[meshIdx].TriCount >= BvhThreshold)
                    {
                        var verts = ResolveVerts(sceneData1.PerMeshVerticesByCompactIdx[meshIdx]);
                        bvhs[meshIdx] = TriBvh.Build(in tris, verts, infos[meshIdx].MeshFirstTri, infos[meshIdx].TriCount);
                    }
                });

                using var collector = new ParametersCollector<TriTriIntersection>();
                var pairsRef = pairs;
                Parallel.For(0, pairs.Count,
                    new ParallelOptions { CancellationToken = cancellationToken },
                    () => collector.CreateBuffer(),
                    (int pairIndex, ParallelLoopState _, ParametersCollector<TriTriIntersection>.ThreadLocalParamsBuffer buffer) =>
                    {
                        ref var tris = ref sceneData1.TriInfos;
                        ref var infos = ref sceneData1.MeshInfos;
                        var perMeshVerts = sceneData1.PerMeshVerticesByCompactIdx;

                        var (compactIdxA, compactIdxB) = pairsRef[pairIndex];
                        var infoA = infos[compactIdxA];
                        var infoB = infos[compactIdxB];
                        var vertsA = ResolveVerts(perMeshVerts[compactIdxA]);
                        var vertsB = ResolveVerts(perMeshVerts[compactIdxB]);

                        // Brute force is used only when both meshes are below the threshold.
                        // Otherwise the larger side is guaranteed to have a built tree.
                        if (infoA.TriCount < BvhThreshold && infoB.TriCount < BvhThreshold)
                        {
                            BruteForceTestPair(in tris, in infoA, vertsA, in infoB, vertsB, ref buffer.List,
                                cancellationToken);
                            return buffer;
                        }

                        // The smaller mesh queries the larger mesh's BVH. The larger mesh has at
                        // least BvhThreshold triangles here, so its BVH exists. For example, with
                        // 100 and 600 triangles, the 100-triangle mesh walks the 600-triangle
                        // tree.
                        if (infoA.TriCount <= infoB.TriCount)
                            QueryPairBvh(in tris, in infoA, vertsA, in bvhs[compactIdxB], vertsB, infoA.MeshId,
                                infoB.MeshId, ref buffer.List,
                                cancellationToken);
                        else
                            QueryPairBvh(in tris, in infoB, vertsB, in bvhs[compactIdxA], vertsA, infoB.MeshId,
                                infoA.MeshId, ref buffer.List,
                                cancellationToken);

                        return buffer;
                    },
                    _ => { });
                // Thread-local buffers are merged into the single-threaded result sequentially,
                // after the parallel loop has finished.
                using var buffers = collector.Build();
                for (var i = 0; i < buffers.Count; i++)
                {
                    ref var list = ref buffers[i].List;
                    for (var j = 0; j < list.Count; j++)
                        cumulativeResults.Add(list[j]);
                    buffers[i].Dispose();
                }
            }
            finally
            {
                // Every slot is disposed, including default entries for small meshes, even when a
                // build or the loop was cancelled.
                for (var i = 0; i < meshCount; i++)
                    bvhs[i].Dispose();
                bvhs.Dispose();
            }
        }

        /// <summary>
        ///     Вычисляет AABB треугольника по вершинам из пула дедуплицированных вершин меша.
        /// </summary>
        /// <param name="t">Описание того, на какие вершины указывает треугольник.</param>
        /// <param name="verts">Дедуплицированный пул вершин, соответствующий треугольнику.</param>
        /// <param name="min">Вершина AABB треугольника с минимальными координтами по осям.</param>
        /// <param name="max">Вершина AABB треугольника с максимальными координтами по осям.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void ComputeTriBbox(in TriData t, ReadOnlySpan<Vector3> verts, out Vector3 min,
            out Vector3 max)
        {
            var v0 = verts[t.V0Idx];
            var v1 = verts[t.V1Idx];
            var v2 = verts[t.V2Idx];
            min = Vector3.Min(v0, Vector3.Min(v1, v2));
            max = Vector3.Max(v0, Vector3.Max(v1, v2));
        }

        /// <summary>
        ///     Разрешает коллекцию вершин меша в <see cref="ReadOnlySpan{Vector3}" />.
        /// </summary>
        /// <param name="source">Коллекция вершин меша.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static ReadOnlySpan<Vector3> ResolveVerts(IReadOnlyList<Vector3> source)
        {
            // Arrays and lists are viewed directly without copying; any other list type is copied
            // once per call.
            return source switch
            {
                Vector3[] arr => arr,
                List<Vector3> list => CollectionsMarshal.AsSpan(list),
                _ => CopyToArray(source)
            };

            static ReadOnlySpan<Vector3> CopyToArray(IReadOnlyList<Vector3> src)
            {
                var arr = new Vector3[src.Count];
                for (var i = 0; i < arr.Length; i++)
                    arr[i] = src[i];
                return arr;
            }
        }

        #region Helpers

        /// <summary>
        ///     Вычисляет AABB и количество треугольников для всех участвующих мешей сцены.
        /// </summary>
        /// <param name="scene">Сцена, содержащая все меши.</param>
        /// <param name="culledMeshes">
        ///     Маска мешей, исключённых из анализа. Если указанная коллекция пуста,
        ///     то все меши рассматриваются как участвующие в анализе.
        /// </param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static NativeArray<MeshInfo> BuildMeshAabbs(Scene scene, ReadOnlySpan<bool> culledMeshes,
            CancellationToken cancellationToken)
        {
            var meshes = scene.Meshes;
            var count = meshes.Count;
            // An empty mask means no mesh is culled. A non-empty mask is indexed by scene mesh
            // index and must cover every mesh.
            var hasCulledList = !culledMeshes.IsEmpty;

            var participatingCount = 0;
            for (var i = 0; i < count; i++)
                if (!hasCulledList || !culledMeshes[i])
                    participatingCount++;

            if (participatingCount == 0)
                return default;

            using var result = new NativeArray<MeshInfo>(participatingCount);
            var writeIndex = 0;
            for (var meshIdx = 0; meshIdx < count; meshIdx++)
            {
                if ((meshIdx & 0x3F) == 0)
                    cancellationToken.ThrowIfCancellationRequested();

                if (hasCulledList && culledMeshes[meshIdx])
                    continue;

                var mesh = meshes[meshIdx];
                var vertices = mesh.Vertices;
                var indices = mesh.Indices;
                // Trailing indices that do not form a full triple are ignored. A mesh with no
                // triangles keeps an inverted box (MaxValue/MinValue) and is skipped by pair
                // search.
                var triCount = indices.Count / 3;

                var min = new Vector3(float.MaxValue);
                var max = new Vector3(float.MinValue);

                for (var vi = 0; vi < indices.Count; vi++)
                {
                    if ((vi & 0x3F) == 0)
                        cancellationToken.ThrowIfCancellationRequested();

                    var v = vertices[indices[vi]];
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }

                result[writeIndex++] = new MeshInfo(mesh.Id, meshIdx, -1, triCount, min, max);
            }

            return result.Move();
        }

        /// <summary>
        ///     Создаёт вспомогательный объект с извлечёнными точками треугольников, сцинхронизированными с индексами
        ///     того, какие точки к какому треугольнику относятся, для указанного пакета мешей.
        /// </summary>
        /// <param name="scene">Сцена, содержащая все меши.</param>
        /// <param name="participatingMeshes">Массив участвующих мешей с их AABB.</param>
        /// <param name="batchMeshes">Список индексов элементов <paramref name="participatingMeshes" />, вошедших в текущий пакет.</param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static SceneData BuildBatchSceneData(
            Scene scene,
            in NativeArray<ParticipatingMeshAabb> participatingMeshes,
            List<int> batchMeshes,
            CancellationToken cancellationToken)
        {
            var meshes = scene.Meshes;
            var meshCount = batchMeshes.Count;

            var totalTris = 0L;
            for (var i = 0; i < meshCount; i++)
                totalTris += participatingMeshes[batchMeshes[i]].TriCount;

            if (totalTris == 0)
                return new SceneData(default, default, []);

            // Batch triangle positions are int, so the total must fit in int. MaxBatchTriBudget
            // keeps it below that except for batches of one or two meshes that are over budget.
            if (totalTris > int.MaxValue)
                throw new InvalidOperationException(
                    $"BuildBatchSceneData: batch tri count {totalTris} exceeds int.MaxValue. " +
                    $"Reduce {nameof(MaxBatchTriBudget)}.");

            var triCount = (int)totalTris;
            using var triInfos = new NativeArray<TriData>(triCount);
            using var meshInfos = new NativeArray<MeshInfo>(meshCount);
            var perMeshVerticesByCompactIdx = new IReadOnlyList<Vector3>[meshCount];

            var writeIdx = 0;
            for (var batchIdx = 0; batchIdx < meshCount; batchIdx++)
            {
                if ((batchIdx & 0x3F) == 0)
                    cancellationToken.ThrowIfCancellationRequested();

                var participatingMeshInfo = participatingMeshes[batchMeshes[batchIdx]];
                var mesh = meshes[participatingMeshInfo.SceneMeshIndex];
                var indices = mesh.Indices;
                var meshTriCount = indices.Count / 3;
                var meshFirstTri = writeIdx;
                for (var t = 0; t < meshTriCount; t++)
                {
                    if ((t & 0x3F) == 0)
                        cancellationToken.ThrowIfCancellationRequested();

                    var v0 = indices[t * 3];
                    var v1 = indices[t * 3 + 1];
                    var v2 = indices[t * 3 + 2];
                    triInfos[writeIdx++] = new TriData(V0Idx: v0, V1Idx: v1, V2Idx: v2);
                }

                meshInfos[batchIdx] = new MeshInfo(
                    participatingMeshInfo.MeshId,
                    participatingMeshInfo.SceneMeshIndex,
                    meshFirstTri,
                    meshTriCount,
                    participatingMeshInfo.AabbMin,
                    participatingMeshInfo.AabbMax);
                perMeshVerticesByCompactIdx[batchIdx] = mesh.Vertices;
            }

            return new SceneData(triInfos.Move(), meshInfos.Move(), perMeshVerticesByCompactIdx);
        }

        /// <summary>
        ///     Вычисляет индексы пар мешей, AABB которых пересекаются, с возможностью отмены операции.
        ///     Меши сортируются по минимальной координате AABB вдоль доминантной оси,
        ///     после чего пары перебираются методом развёртки.
        /// </summary>
        /// <param name="infos">Массив информации о мешах (AABB и количество треугольников).</param>
        /// <param name="cancellationToken">Токен для отмены выполнения.</param>
        private static NativeList<(int, int)> FindOverlappingPairs(in NativeArray<MeshInfo> infos,
            CancellationToken cancellationToken)
        {
            var count = infos.Length;
            if (count < 2)
                return default;

            var sumDx = 0f;
            var sumDy = 0f;
            var sumDz = 0f;
            for (var k = 0; k < count; k++)
            {
                if (infos[k].TriCount == 0)
                    continue;

                sumDx += infos[k].AabbMax.X - infos[k].AabbMin.X;
                sumDy += infos[k].AabbMax.Y - infos[k].AabbMin.Y;
                sumDz += infos[k].AabbMax.Z - infos[k].AabbMin.Z;
            }

            // Sorts along the axis with the largest summed box extents; empty meshes are excluded
            // from those sums.
            var sortAxis = sumDx >= sumDy && sumDx >= sumDz ? 0 : (sumDy >= sumDz ? 1 : 2);
            using var sortOrder = new NativeList<int>(count);
            for (var k = 0; k < count; k++)
                sortOrder.Add(k);

            NativeArray<MeshInfo> localInfos = infos;
            var localAxis = sortAxis;
            sortOrder.Sort((a, b) => AxisMin(in localInfos[a], localAxis).CompareTo(AxisMin(in localInfos[b], localAxis)));

            using var candidatePairs = new NativeList<(int, int)>();
            for (var sortedPositionA = 0; sortedPositionA < count - 1; sortedPositionA++)
            {
                if ((sortedPositionA & 0x3F) == 0)
                    cancellationToken.ThrowIfCancellationRequested();

                var meshIndexA = sortOrder[sortedPositionA];
                if (infos[meshIndexA].TriCount == 0)
                    continue;

                var sortKeyMaxA = AxisMax(in infos[meshIndexA], sortAxis);
                for (var sortedPositionB = sortedPositionA + 1; sortedPositionB < count; sortedPositionB++)
                {
                    var meshIndexB = sortOrder[sortedPositionB];
                    // Sweep and prune: once B's min along the sort axis passes A's max, no later B
                    // in sorted order can overlap A.
                    if (AxisMin(in infos[meshIndexB], sortAxis) > sortKeyMaxA)
                        break;

                    if (infos[meshIndexB].TriCount == 0)
                        continue;

                    if (!AabbOverlap(infos[meshIndexA].AabbMin, infos[meshIndexA].AabbMax,
                            infos[meshIndexB].AabbMin, infos[meshIndexB].AabbMax))
                        continue;

                    // Each overlapping pair is emitted once, ordered by sort position rather than
                    // by index.
                    var pair = (meshIndexA, meshIndexB);
                    candidatePairs.Add(in pair);
                }
            }

            return candidatePairs.Move();
        }

        /// <summary>
        ///     Возвращает минимальное значение AABB меша по указанной оси.
        /// </summary>
        /// <param name="info">Ссылка на AABB меша.</param>
        /// <param name="axis">Ось, по которой надо вычислить минимальное значение AABB (X: 0, Y: 1, Z: 2).</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float AxisMin(in MeshInfo info, int axis) => axis switch
        {
            1 => info.AabbMin.Y,
            0 => info.AabbMin.X,
            _ => info.AabbMin.Z
        };

        /// <summary>
        ///     Возвращает максимальное значение AABB меша по указанной оси.
        /// </summary>
        /// <param name="info">Ссылка на AABB меша.</param>
        /// <param name="axis">Ось, по которой надо вычислить максимальное значение AABB (X: 0, Y: 1, Z: 2).</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float AxisMax(in MeshInfo info, int axis) => axis switch
        {
            1 => info.AabbMax.Y,
            0 => info.AabbMax.X,
            _ => info.AabbMax.Z
        };

        /// <summary>
        ///     Проверяет пересечение или касание AABB двух мешей.
        /// </summary>
        /// <param name="aMin">Минимальное значение AABB для первого меша.</param>
        /// <param name="aMax">Максимальное значение AABB для первого меша.</param>
        /// <param name="bMin">Минимальное значение AABB для второго меша.</param>
        /// <param name="bMax">Максимальное значение AABB для второго меша.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool AabbOverlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax) =>
            aMax.X >= bMin.X && aMin.X <= bMax.X &&
            aMax.Y >= bMin.Y && aMin.Y <= bMax.Y &&
            aMax.Z >= bMin.Z && aMin.Z <= bMax.Z;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void TestTriPair(
            in TriData queryTri, ReadOnlySpan<Vector3> queryVerts, Vector3 queryBboxMin, Vector3 queryBboxMax,
            in TriData target, ReadOnlySpan<Vector3> targetVerts, in Vector3 queryNormalized,
            int queryMeshId, int targetMeshId,
            ref ChunkedNativeList<TriTriIntersection> results)
        {
            ComputeTriBbox(target, targetVerts, out var tBboxMin, out var tBboxMax);
            if (queryBboxMax.X < tBboxMin.X || queryBboxMin.X > tBboxMax.X ||
                queryBboxMax.Y < tBboxMin.Y || queryBboxMin.Y > tBboxMax.Y ||
                queryBboxMax.Z < tBboxMin.Z || queryBboxMin.Z > tBboxMax.Z)
                return;

            var b0 = targetVerts[target.V0Idx];
            var b1 = targetVerts[target.V1Idx];
            var b2 = targetVerts[target.V2Idx];
            var rawNormal = Vector3.Cross(b1 - b0, b2 - b0);
            var rawLength = rawNormal.Length();
            if (rawLength < Constants.MinNotZeroLengthOfTriangleNormal)
                return;
            var bn = rawNormal / rawLength;

            var a0 = queryVerts[queryTri.V0Idx];
            // Nearly parallel normals combined with b0 lying within 1e-4 of A's plane count as
            // coplanar, and such pairs produce no segment.
            if (MathF.Abs(Vector3.Dot(queryNormalized, bn)) > CoplanarDotThreshold &&
                MathF.Abs(Vector3.Dot(queryNormalized, b0 - a0)) < CoplanarDistThreshold)
                return;

            var a1 = queryVerts[queryTri.V1Idx];
            var a2 = queryVerts[queryTri.V2Idx];
            // Triangles that share two vertices (an edge) or three (a face) within SharedVertexEps
            // are skipped, so touching along a common edge is not reported.
            if (HasSharedEdgeOrFace(in a0, in a1, in a2, in b0, in b1, in b2))
                return;

            if (TriTriIntersectLine(in a0, in a1, in a2, in b0, in b1, in b2, out var start, out var end))
            {
                var intersection = new TriTriIntersection(start, end, queryMeshId, targetMeshId);
                results.Add(in intersection);
            }
        }

        /// <summary>
        ///     Обрабатывает пару участвующих мешей <paramref name="mesh" /> и <paramref name="other" />, вычисляя пересечения
        ///     их треугольников в последовательном режиме вычислений.
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         Метод обрабатывает пары треугольников пришедших из <paramref name="mesh" /> и <paramref name="other" />
        ///         в двойном цикле, перебирая треугольники выходящие на вычисление на внешнем цикле,
        ///         и с использованием нативного списка значений триангуляции вершин.
        ///     </para>
        /// </remarks>
        /// <param name="tris">
        ///     Массив треугольников пришедших из <paramref name="mesh" /> и <paramref name="other" /> в виде
        ///     представлений с индесами вершин, на которые указывают треугольники.
        /// </param>
        /// <param name="infoA">Информация о мешу в виде AABB и индекса, с которым меш зарегистрирован в <paramref name="tris" />.</param>
        /// <param name="vertsA">Коллекция дедуплицированных вершин меша <paramref name="infoA" />.</param>
        /// <param name="infoB">Информация о мешу в виде AABB и индекса, с которым меш зарегистрирован в <paramref name="tris" />.</param>
        /// <param name="vertsB">Коллекция дедуплицированных вершин меша <paramref name="infoB" />.</param>
        /// <param name="results">Список для сохранения результатов обработки.</param>
        /// <param name="cancellationToken">Токен для отмены обработки.</param>
        // Vector3.Cross read order: left × right (RHS)
        private static void BruteForceTestPair(
            in NativeArray<TriData> tris,
            in MeshInfo infoA, ReadOnlySpan<Vector3> vertsA,
            in MeshInfo infoB, ReadOnlySpan<Vector3> vertsB,
            ref ChunkedNativeList<TriTriIntersection> results,
            CancellationToken cancellationToken)
        {
            var aEnd = infoA.MeshFirstTri + infoA.TriCount;
            var bEnd = infoB.MeshFirstTri + infoB.TriCount;
            var queryMeshId = infoA.MeshId;
            var targetMeshId = infoB.MeshId;

            for (var ti = infoA.MeshFirstTri; ti < aEnd; ti++)
            {
                // Cancellation is checked once every 256 triangle indices to keep the inner loop
                // cheap. The check uses the absolute index, not a count.
                if ((ti & BruteForceCancellationCheckMask) == 0)
                    cancellationToken.ThrowIfCancellationRequested();

                var a = tris[ti];
                var a0 = vertsA[a.V0Idx];
                var a1 = vertsA[a.V1Idx];
                var a2 = vertsA[a.V2Idx];
                var rawNormalA = Vector3.Cross(a1 - a0, a2 - a0);
                var rawLengthA = rawNormalA.Length();
                if (rawLengthA < Constants.MinNotZeroLengthOfTriangleNormal)
                    continue;
                var aNormalized = rawNormalA / rawLengthA;
                var aBboxMin = Vector3.Min(a0, Vector3.Min(a1, a2));
                var aBboxMax = Vector3.Max(a0, Vector3.Max(a1, a2));
                for (var tj = infoB.MeshFirstTri; tj < bEnd; tj++)
                    TestTriPair(in a, vertsA, aBboxMin, aBboxMax, in tris[tj], vertsB, in aNormalized,
                        queryMeshId, targetMeshId, ref results);
            }
        }

        /// <summary>
        ///     Перебирает пары треугольников AABB узлов обоих BVH деревьев.
        ///     Обходит все узлы дерева <paramref name="queryMesh" /> по индексам треугольников в массиве <paramref name="queryTri" />,
        ///     для треугольника AABB значения вычисляют перерсечения с треугольниками переданного BVH дерева.
        /// </summary>
        /// <param name="tris">Индексы вершин в <paramref name="queryVerts" /> и <paramref name="targetVerts" />.</param>
        /// <param name="queryMesh">Информация об участвующем меше-источнике</param>
        /// <param name="queryVerts">Вершины меша-источника.</param>
        /// <param name="targetBvh">BVH целевого треугольника.</param>
        /// <param name="targetVerts">Вершины целевого меша.</param>
        /// <param name="queryMeshId">Идентификатор меша-источника.</param>
        /// <param name="targetMeshId">Идентификатор целевого меша.</param>
        /// <param name="results">Список для сохранения результатов обработки.</param>
        /// <param name="cancellationToken">Токен для отмены обработки.</param>
        private static void QueryPairBvh(
            in NativeArray<TriData> tris,
            in MeshInfo queryMesh, ReadOnlySpan<Vector3> queryVerts,
            in TriBvh targetBvh, ReadOnlySpan<Vector3> targetVerts,
            int queryMeshId, int targetMeshId,
            ref ChunkedNativeList<TriTriIntersection> results,
            CancellationToken cancellationToken)
        {
            var queryTriEnd = queryMesh.MeshFirstTri + queryMesh.TriCount;
            for (var triIdx = queryMesh.MeshFirstTri; triIdx < queryTriEnd; triIdx++)
            {
                if ((triIdx & 0x3F) == 0)
                    cancellationToken.ThrowIfCancellationRequested();
                QueryTriAgainstBvh(targetBvh, tris[triIdx], queryVerts,
                    in tris, targetVerts, queryMeshId, targetMeshId, ref results);
            }
        }

        /// <summary>
        ///     Перебирает все узлы BVH дерева начиная от корневого, и находит треугольники
        ///     с AABB значениями, пересекающимися с AABB переданного треугольника.
        ///     Для пересекающих треугольников вычисляет их перерсечение с переданным треугольником.
        /// </summary>
        /// <param name="bvh">BVH дерево целевого треугольника.</param>
        /// <param name="queryTri">Целевой треугольник.</param>
        /// <param name="queryVerts">Вершины целевого треугольника.</param>
        /// <param name="tris">Треугольники для обоих мешей.</param>
        /// <param name="targetVerts">Вершины треугольников BVH.</param>
        /// <param name="queryMeshId">Идентификатор меша целевого треугольника.</param>
        /// <param name="targetMeshId">Идентификатор меша BVH.</param>
        /// <param name="results">Список для сохранения результатов обработки.</param>
        // Vector3.Cross read order: left × right (RHS)
        private static void QueryTriAgainstBvh(
            TriBvh bvh, TriData queryTri, ReadOnlySpan<Vector3> queryVerts,
            in NativeArray<TriData> tris, ReadOnlySpan<Vector3> targetVerts,
            int queryMeshId, int targetMeshId, ref ChunkedNativeList<TriTriIntersection> results)
        {
            // A mesh with no BVH (default) has no nodes, so there is nothing to test.
            if (bvh.NodeCount == 0)
                return;

            var v0 = queryVerts[queryTri.V0Idx];
            var v1 = queryVerts[queryTri.V1Idx];
            var v2 = queryVerts[queryTri.V2Idx];
            var rawNormal = Vector3.Cross(v1 - v0, v2 - v0);
            var rawLength = rawNormal.Length();
            if (rawLength < Constants.MinNotZeroLengthOfTriangleNormal)
                return;
            var an = rawNormal / rawLength;
            var bboxMin = Vector3.Min(v0, Vector3.Min(v1, v2));
            var bboxMax = Vector3.Max(v0, Vector3.Max(v1, v2));

            // The root node sits at index 0, because BuildNode adds the root first.
            Span<int> stack = stackalloc int[64];
            var sp = 0;
            stack[sp++] = 0;
            ReadOnlySpan<TriBvh.BvhNode> nodes = bvh.Nodes;
            while (sp > 0)
            {
                // Nodes are popped from an explicit stack of 64 slots; each inner node pushes both
                // children, so the tree depth must stay well under that bound. Median splitting
                // halves the triangle count at each level, which keeps depth near log2(count / 8).
                var node = nodes[stack[--sp]];
                if (bboxMax.X < node.Min.X || bboxMin.X > node.Max.X ||
                    bboxMax.Y < node.Min.Y || bboxMin.Y > node.Max.Y ||
                    bboxMax.Z < node.Min.Z || bboxMin.Z > node.Max.Z)
                    continue;

                if (node.TriCount > 0)
                {
                    var triEnd = node.FirstTriIndex + node.TriCount;
                    for (var i = node.FirstTriIndex; i < triEnd; i++)
                        TestTriPair(in queryTri, queryVerts, bboxMin, bboxMax, in tris[i],
                            targetVerts, in an, queryMeshId, targetMeshId, ref results);
                }
                else
                {
                    stack[sp++] = node.LeftChild;
                    stack[sp++] = node.RightChild;
                }
            }
        }

        /// <summary>
        ///     Проверяет, есть ли у двух треугольников общее ребро или грань.
        /// </summary>
        /// <param name="aV0">Ссылка на первую вершину первого треугольника.</param>
        /// <param name="aV1">Ссылка на вторую вершину первого треугольника.</param>
        /// <param name="aV2">Ссылка на третью вершину первого треугольника.</param>
        /// <param name="bV0">Ссылка на первую вершину второго треугольника.</param>
        /// <param name="bV1">Ссылка на вторую вершину второго треугольника.</param>
        /// <param name="bV2">Ссылка на третью вершину второго треугольника.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool HasSharedEdgeOrFace(
            in Vector3 aV0, in Vector3 aV1, in Vector3 aV2,
            in Vector3 bV0, in Vector3 bV1, in Vector3 bV2)
        {
            var shared = 0;
            if (VClose(in aV0, in bV0) || VClose(in aV0, in bV1) || VClose(in aV0, in bV2)) shared++;
            if (VClose(in aV1, in bV0) || VClose(in aV1, in bV1) || VClose(in aV1, in bV2)) shared++;
            if (VClose(in aV2, in bV0) || VClose(in aV2, in bV1) || VClose(in aV2, in bV2)) shared++;
            // Two matched vertices already means a common edge. Sharing a single vertex is still
            // tested for intersection.
            return shared >= 2;
        }

        /// <summary>
        ///     Проверяет, находятся ли две вершины близко друг к другу с порогом <see cref="SharedVertexEps" />.
        /// </summary>
        /// <param name="a">Ссылка на первую вершину.</param>
        /// <param name="b">Ссылка на вторую вершину.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool VClose(in Vector3 a, in Vector3 b) =>
            MathF.Abs(a.X - b.X) < SharedVertexEps &&
            MathF.Abs(a.Y - b.Y) < SharedVertexEps &&
            MathF.Abs(a.Z - b.Z) < SharedVertexEps;

        /// <summary>
        ///     Вычисляет линию пересечения двух треугольников.
        /// </summary>
        /// <param name="t1V0">Ссылка на первую вершину первого треугольника.</param>
        /// <param name="t1V1">Ссылка на вторую вершину первого треугольника.</param>
        /// <param name="t1V2">Ссылка на третью вершину первого треугольника.</param>
        /// <param name="t2V0">Ссылка на первую вершину второго треугольника.</param>
        /// <param name="t2V1">Ссылка на вторую вершину второго треугольника.</param>
        /// <param name="t2V2">Ссылка на третью вершину второго треугольника.</param>
        /// <param name="lineStart">В случае если треугольники пересекаются, точка начала линии пересечения.</param>
        /// <param name="lineEnd">В случае если треугольники пересекаются, точка конца линии пересечения.</param>
        // Vector3.Cross read order: left × right (RHS)
        private static bool TriTriIntersectLine(
            in Vector3 t1V0, in Vector3 t1V1, in Vector3 t1V2,
            in Vector3 t2V0, in Vector3 t2V1, in Vector3 t2V2,
            out Vector3 lineStart, out Vector3 lineEnd)
        {
            lineStart = lineEnd = Vector3.Zero;

            var e1 = t1V1 - t1V0;
            var e2 = t1V2 - t1V0;
            var n1 = Vector3.Cross(e1, e2);
            var l1 = n1.Length();
            var f1 = t2V1 - t2V0;
            var f2 = t2V2 - t2V0;
            var n2 = Vector3.Cross(f1, f2);
            var l2 = n2.Length();

            if (l1 < Constants.MinNotZeroLengthOfTriangleNormal || l2 < Constants.MinNotZeroLengthOfTriangleNormal)
                return false;

            n1 /= l1;
            n2 /= l2;

            var d1 = -Vector3.Dot(n1, t1V0);
            var d2 = -Vector3.Dot(n2, t2V0);

            var sd2_0 = Vector3.Dot(n1, t2V0) + d1;
            var sd2_1 = Vector3.Dot(n1, t2V1) + d1;
            var sd2_2 = Vector3.Dot(n1, t2V2) + d1;

            // If all three vertices of t2 lie strictly on one side of t1's plane, the planes
            // cannot cross inside t2. A product of exactly 0 means a vertex on the plane, and that
            // case is kept.
            if (sd2_0 * sd2_1 > 0f && sd2_0 * sd2_2 > 0f)
                return false;

            var sd1_0 = Vector3.Dot(n2, t1V0) + d2;
            var sd1_1 = Vector3.Dot(n2, t1V1) + d2;
            var sd1_2 = Vector3.Dot(n2, t1V2) + d2;

            if (sd1_0 * sd1_1 > 0f && sd1_0 * sd1_2 > 0f)
                return false;

            var lineDir = Vector3.Cross(n1, n2);
            var len = lineDir.Length();
            // Near-parallel planes leave no stable line direction. Coplanar overlap is not handled
            // here.
            if (len < 1e-7f)
                return false;
            lineDir /= len;

            Vector3 pointOnLine;
            var absX = MathF.Abs(lineDir.X);
            var absY = MathF.Abs(lineDir.Y);
            var absZ = MathF.Abs(lineDir.Z);

            // The point on the line is found by setting to 0 the coordinate where lineDir is
            // largest. That keeps the 2x2 system best conditioned.
            if (absX >= absY && absX >= absZ)
            {
                var det = n1.Y * n2.Z - n1.Z * n2.Y;
                if (MathF.Abs(det) < 1e-7f) return false;
                pointOnLine = new Vector3(0f, (n1.Z * d2 - n2.Z * d1) / det, (n2.Y * d1 - n1.Y * d2) / det);
            }
            else if (absY >= absZ)
            {
                var det = n1.X * n2.Z - n1.Z * n2.X;
                if (MathF.Abs(det) < 1e-7f) return false;
                pointOnLine = new Vector3((n1.Z * d2 - n2.Z * d1) / det, 0f, (n2.X * d1 - n1.X * d2) / det);
            }
            else
            {
                var det = n1.X * n2.Y - n1.Y * n2.X;
                if (MathF.Abs(det) < 1e-7f) return false;
                pointOnLine = new Vector3((n1.Y * d2 - n2.Y * d1) / det, (n2.X * d1 - n1.X * d2) / det, 0f);
            }

            var pt1_0 = Vector3.Dot(t1V0 - pointOnLine, lineDir);
            var pt1_1 = Vector3.Dot(t1V1 - pointOnLine, lineDir);
            var pt1_2 = Vector3.Dot(t1V2 - pointOnLine, lineDir);

            if (!ComputeIntervalFromDist(pt1_0, pt1_1, pt1_2, sd1_0, sd1_1, sd1_2, out var t1min, out var t1max))
                return false;

            var pt2_0 = Vector3.Dot(t2V0 - pointOnLine, lineDir);
            var pt2_1 = Vector3.Dot(t2V1 - pointOnLine, lineDir);
            var pt2_2 = Vector3.Dot(t2V2 - pointOnLine, lineDir);

            if (!ComputeIntervalFromDist(pt2_0, pt2_1, pt2_2, sd2_0, sd2_1, sd2_2, out var t2min, out var t2max))
                return false;

            var start = MathF.Max(t1min, t2min);
            var end = MathF.Min(t1max, t2max);
            // Touching at a single point (start == end) is not reported; only a segment of
            // positive length is.
            if (start >= end)
                return false;

            lineStart = pointOnLine + lineDir * start;
            lineEnd = pointOnLine + lineDir * end;
            return true;
        }

        /// <summary>
        ///     Вычисляет точки t1, t2 интервала линии пересечения треугольников на основе проекционных значений их точек.
        /// </summary>
        /// <param name="pa">Первая проекционная точка в длинах вдоль оси пересечения.</param>
        /// <param name="pb">Вторая проекционная точка в длинах вдоль оси пересечения.</param>
        /// <param name="pc">Третья проекционная точка в длинах вдоль оси пересечения.</param>
        /// <param name="da">Дистанция точки <paramref name="pa" /> до плоскости другого треугольника.</param>
        /// <param name="db">Дистанция точки <paramref name="pb" /> до плоскости другого треугольника.</param>
        /// <param name="dc">Дистанция точки <paramref name="pc" /> до плоскости другого треугольника.</param>
        /// <param name="iMin">Точка t1 начала линии пересечения на оси пересечения.</param>
        /// <param name="iMax">Точка t2 конца линии пересечения на оси пересечения.</param>
        private static bool ComputeIntervalFromDist(
            float pa, float pb, float pc, float da, float db, float dc, out float iMin, out float iMax)
        {
            // A vertex on the plane with the other two on opposite sides: the interval runs from
            // that vertex to the crossing point on the opposite edge.
            if (MathF.Abs(da) < 1e-7f && db * dc < 0f)
            {
                iMin = pa;
                iMax = pb + (pc - pb) * (db / (db - dc));
                OrderInterval(ref iMin, ref iMax);
                return true;
            }

            if (MathF.Abs(db) < 1e-7f && da * dc < 0f)
            {
                iMin = pb;
                iMax = pa + (pc - pa) * (da / (da - dc));
                OrderInterval(ref iMin, ref iMax);
                return true;
            }

            if (MathF.Abs(dc) < 1e-7f && da * db < 0f)
            {
                iMin = pc;
                iMax = pa + (pb - pa) * (da / (da - db));
                OrderInterval(ref iMin, ref iMax);
                return true;
            }

            // In general the lone vertex is the one whose sign differs from the other two. For
            // example, da = 1, db = 2, dc = -1 gives sd12 > 0, so c is alone and the interval lies
            // on edges a–c and b–c.
            var sd12 = da * db;
            var sd13 = da * dc;
            if (sd12 > 0f)
            {
                // Guards against division by a near-zero distance difference; the triangle is then
                // treated as not crossing.
                if (MathF.Abs(da - dc) < 1e-7f || MathF.Abs(db - dc) < 1e-7f) { iMin = iMax = 0f; return false; }
                iMin = pa + (pc - pa) * (da / (da - dc));
                iMax = pb + (pc - pb) * (db / (db - dc));
            }

            else if (sd13 > 0f)
            {
                if (MathF.Abs(da - db) < 1e-7f || MathF.Abs(dc - db) < 1e-7f) { iMin = iMax = 0f; return false; }
                iMin = pa + (pb - pa) * (da / (da - db));
                iMax = pc + (pb - pc) * (dc / (dc - db));
            }

            else
            {
                if (MathF.Abs(db - da) < 1e-7f || MathF.Abs(dc - da) < 1e-7f) { iMin = iMax = 0f; return false; }
                iMin = pb + (pa - pb) * (db / (db - da));
                iMax = pc + (pa - pc) * (dc / (dc - da));
            }

            OrderInterval(ref iMin, ref iMax);
            return true;
        }

        /// <summary>
        ///     Переставляет местами указанные точки таким образом, чтобы первая была меньшей, а вторая большей.
        /// </summary>
        /// <param name="iMin">Точка t1 начала линии пересечения на оси пересечения.</param>
        /// <param name="iMax">Точка t2 конца линии пересечения на оси пересечения.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void OrderInterval(ref float iMin, ref float iMax)
        {
            if (iMin <= iMax)
                return;
            var tmp = iMax;
            iMax = iMin;
            iMin = tmp;
        }
        #endregion

        #region TriBvh
        /// <summary>
        ///     BVH-дерево, состоящее из вершин и треугольников из предоставленной коллекции,
        ///     с каждым узлом дерева является AABB значением.
        ///     Дерево предназначено для оптимизации поиска пересекающихся треугольников,
        ///     за счёт того, что при поиске можно пропускать целые ветки дерева,
        ///     если они не пересекаются с AABB искомого треугольника.
        /// </summary>
        [PublicAPI]
        private struct TriBvh : IDisposable
        {
            private NativeList<BvhNode> _nodesList;

            /// <summary>Возвращает монолитный массив узлов BVH-дерева.</summary>
            public readonly ReadOnlySpan<BvhNode> Nodes => _nodesList.AsReadOnlySpan();

            /// <summary>Возвращает количество вершин в монолитном массиве узлов BVH-дерева.</summary>
            public readonly int NodeCount => _nodesList.Count;

            /// <summary>
            ///     Создаёт BVH-дерево для треугольников и вершин меша.
            /// </summary>
            /// <param name="tris">Массив треугольников меша в виде индексов вершин в модо-аггрегированном виде.</param>
            /// <param name="verts">Коллекция дедуплицированных вершин меша.</param>
            /// <param name="offset">Индекс начального элемента треугольника множества</param>
            /// <param name="count">Количество треугольников меша.</param>
            public static TriBvh Build(in NativeArray<TriData> tris,
                ReadOnlySpan<Vector3> verts, int offset, int count)
            {
                if (count == 0)
                    return default;

                using var indices = new NativeArray<int>(count);
                for (var i = 0; i < count; i++)
                    indices[i] = offset + i;

                // This is only a starting capacity; the list grows as needed. For example, 512
                // triangles give 128.
                var initialCapacity = count * 2 / BvhLeafSize;
                var nodes = new NativeList<BvhNode>(initialCapacity);
                try
                {
                    BuildNode(in tris, verts, in indices, offset, start: 0, count, ref nodes);
                    // Triangles are reordered so each leaf's range [FirstTriIndex, FirstTriIndex +
                    // TriCount) is contiguous in tris. This must run after BuildNode, because
                    // leaves record positions in the permuted order. It rewrites the shared
                    // triangle array in place; within a batch each mesh touches only its own
                    // range, so parallel builds do not overlap.
                    PermuteTrisInPlace(in tris, in indices, offset, count);
                }
                catch
                {
                    nodes.Dispose();
                    throw;
                }

                return new TriBvh { _nodesList = nodes };
            }

            /// <inheritdoc />
            public void Dispose() => _nodesList.Dispose();

            // Приводит массив треугольников в соответствие с разбиением множества индексов.
            private static void PermuteTrisInPlace(
                in NativeArray<TriData> tris, in NativeArray<int> indices,
                int offset, int count)
            {
                for (var i = 0; i < count; i++)
                {
                    var cur = indices[i] - offset;
                    if (cur == i) continue;

                    var hold = tris[offset + i];
                    var j = i;
                    // Follows one permutation cycle. Each slot j takes the triangle that indices
                    // says belongs there and is marked as settled, until the cycle returns to slot
                    // i, where the held triangle is written.
                    while (indices[j] - offset != i)
                    {
                        var srcJ = indices[j] - offset;
                        tris[offset + j] = tris[offset + srcJ];
                        indices[j] = offset + j;
                        j = srcJ;
                    }

                    tris[offset + j] = hold;
                    indices[j] = offset + j;
                }
            }

            // Строит BVH-узел по процедуре:
            // 1) Выделяет новый узел.
            // 2) Вычисляет AABB для узла по всему множеству индексов треугольников.
            // 3) Если количество треугольников в множестве не больше заданного порога, то создаёт терминальный узел
            //    и возвращает его; в противном случае разбивает множество треугольников пополам
            //    по оси с наибольшим размером AABB, строит BVH-узлы для обеих частей
            //    и задаёт их индексы в соответствующие поля создаваемого узла.
            // 4) Возвращает созданный узел.
            private static int BuildNode(in NativeArray<TriData> tris,
                ReadOnlySpan<Vector3> verts, in NativeArray<int> indices,
                int offset, int start, int count, ref NativeList<BvhNode> nodes)
            {
                var nodeIdx = nodes.Count;
                nodes.Add(default);

                var min = new Vector3(float.MaxValue);
                var max = new Vector3(float.MinValue);
                for (var i = start; i < start + count; i++)
                {
                    ComputeTriBbox(in tris[indices[i]], verts, out var lo, out var hi);
                    min = Vector3.Min(min, lo);
                    max = Vector3.Max(max, hi);
                }

                if (count <= BvhLeafSize)
                {
                    // A leaf stores offset + start, the absolute position in tris after
                    // permutation. LeftChild and RightChild are 0 here; TriCount > 0 is what marks
                    // a leaf.
                    nodes[nodeIdx] = new BvhNode(min, max, 0, 0, offset + start, count);
                    return nodeIdx;
                }

                var size = max - min;
                var axis = size.X >= size.Y && size.X >= size.Z ? 0 :
                    size.Y >= size.Z ? 1 : 2;

                // Splits at the median position, not the spatial midpoint, so both halves are
                // non-empty. With count = 9, leftCount = 4 and rightCount = 5.
                var mid = start + count / 2;
                SplitByKthOrderStatistics(in tris, verts, in indices, start, start + count - 1, mid, axis);

                var leftCount = mid - start;
                var rightCount = count - leftCount;
                var leftChild = BuildNode(in tris, verts, in indices, offset, start, leftCount, ref nodes);
                var rightChild = BuildNode(in tris, verts, in indices, offset, mid, rightCount, ref nodes);

                nodes[nodeIdx] = new BvhNode(min, max, leftChild, rightChild, 0, 0);
                return nodeIdx;
            }

            // Упорядочивает индексы в указанном множестве с сохранением относительно порядка k-го по центроиду
            // треугольника, к которому индекс относится, так, чтобы на индексы слева от k-го элемента множества
            // указывали вершины треугольников с меньшим значение центроида, чем у k-го элемента,
            // а для остальных индексов справа — с большим.
            private static void SplitByKthOrderStatistics(
                in NativeArray<TriData> tris, ReadOnlySpan<Vector3> verts,
                in NativeArray<int> indices,
                int leftInclusive, int rightInclusive, int k, int axis)
            {
                while (leftInclusive < rightInclusive)
                {
                    var pivotIndex = leftInclusive + (rightInclusive - leftInclusive) / 2;
                    var pivotValue = GetCentroid(in tris, verts, indices[pivotIndex], axis);

                    (indices[pivotIndex], indices[rightInclusive]) = (indices[rightInclusive], indices[pivotIndex]);

                    var storeIndex = leftInclusive;
                    for (var i = leftInclusive; i < rightInclusive; i++)
                    {
                        if (GetCentroid(in tris, verts, indices[i], axis) < pivotValue)
                        {
                            (indices[storeIndex], indices[i]) = (indices[i], indices[storeIndex]);
                            ++storeIndex;
                        }
                    }

                    (indices[storeIndex], indices[rightInclusive]) = (indices[rightInclusive], indices[storeIndex]);

                    // Partial quickselect. It stops once the pivot lands on k, so elements left of
                    // k have centroids no greater than those on the right. The sides are not fully
                    // sorted.
                    if (storeIndex == k)
                        return;
                    if (storeIndex < k)
                        leftInclusive = storeIndex + 1;
                    else
                        rightInclusive = storeIndex - 1;
                }
            }

            // Возвращает координату центроида AABB треугольника, на который указывает индекс в массиве треугольников предоставленного меша,
            // по указанной оси.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            private static float GetCentroid(in NativeArray<TriData> tris,
                ReadOnlySpan<Vector3> verts, int idx, int axis)
            {
                ComputeTriBbox(in tris[idx], verts, out var min, out var max);
                return axis switch
                {
                    0 => (min.X + max.X) * 0.5f,
                    1 => (min.Y + max.Y) * 0.5f,
                    _ => (min.Z + max.Z) * 0.5f
                };
            }

            /// <summary>
            ///     Определение узла BVH-дерева с AABB значениями и ссылками
            ///     на левый и правый узлы, на которые разбиётся данный или указывающие
            ///     на соответствующие треугольники для данного терминального узла.
            /// </summary>
            /// <param name="Min">Минимальные значения AABB узла по координатам осей.</param>
            /// <param name="Max">Максимальные значения AABB узла по координатам осей.</param>
            /// <param name="LeftChild">
            ///     Индекс элемента коллекции AABB BVH-дерева, описывающего левый дочерний узел. Для терминального
            ///     узла равен 0.
            /// </param>
            /// <param name="RightChild">
            ///     Индекс элемента коллекции AABB BVH-дерева, описывающего правый дочерний узел. Для терминального
            ///     узла равен 0.
            /// </param>
            /// <param name="FirstTriIndex">
            ///     Индекс первого треугольника, попавшего в данный терминальный узел, в массиве треугольников.
            ///     Если <paramref name="TriCount" /> равно 0, то значение данного поля некорректно.
            /// </param>
            /// <param name="TriCount">
            ///     Количество треугольников, попавших в данный терминальный узел. Если нуль,
            ///     то узел не является терминальным.
            /// </param>
            public readonly record struct BvhNode(
                Vector3 Min, Vector3 Max,
                int LeftChild, int RightChild,
                int FirstTriIndex, int TriCount);
        }
        #endregion

        #region Nested Types

        /// <summary>Отрезок пересечения двух треугольников.</summary>
        /// <param name="Start">Начальная точка отрезка пересечения.</param>
        /// <param name="End">Конечная точка отрезка пересечения.</param>
        /// <param name="MeshIdA">Id меша первого треугольника.</param>
        /// <param name="MeshIdB">Id меша второго треугольника.</param>
        internal readonly record struct TriTriIntersection(Vector3 Start, Vector3 End,
            int MeshIdA, int MeshIdB);

        /// <summary>
        ///     Описание AABB меша для его участия в сравнениях треугольников.
        /// </summary>
        /// <param name="AabbMin">Минимальные значения AABB меша по координатам осей.</param>
        /// <param name="AabbMax">Максимальные значения AABB меша по координатам осей.</param>
        /// <param name="TriCount">Количество треугольников в меше.</param>
        /// <param name="MeshId">Глобальный id меша, как задано в вызвавшей алгоритм логике.</param>
        /// <param name="SceneMeshIndex">Индекс меша в коллекции сцены.</param>
        private readonly record struct ParticipatingMeshAabb(
            Vector3 AabbMin, Vector3 AabbMax, int TriCount, int MeshId, int SceneMeshIndex);

        /// <summary>Описание треугольника в терминах его вершин.</summary>
        /// <param name="V0Idx">Индекс первой вершины.</param>
        /// <param name="V1Idx">Индекс второй вершины.</param>
        /// <param name="V2Idx">Индекс третьей вершины.</param>
        private readonly record struct TriData(int V0Idx, int V1Idx, int V2Idx);

        /// <summary>
        ///     Описание меша в множестве треугольников.
        /// </summary>
        /// <param name="MeshId">Глобальный id меша, как задано в вызвавшей алгоритм логике.</param>
        /// <param name="SceneMeshIndex">Индекс меша в коллекции сцены.</param>
        /// <param name="MeshFirstTri">Индекс первого треугольника, относящегося к данному мешу, в массиве треугольников.</param>
        /// <param name="TriCount">Количество треугольников в меше.</param>
        /// <param name="AabbMin">Минимальные значения AABB меша по координатам осей.</param>
        /// <param name="AabbMax">Максимальные значения AABB меша по координатам осей.</param>
        private readonly record struct MeshInfo(int MeshId, int SceneMeshIndex,
            int MeshFirstTri, int TriCount, Vector3 AabbMin, Vector3 AabbMax);

        /// <summary>
        ///     Вспомогательный класс для хранения множества треугольников и ассоциативных данных.
        /// </summary>
        /// <param name="TriInfos">Массив треугольников.</param>
        /// <param name="MeshInfos">Массив описаний мешей в треугольниках.</param>
        /// <param name="PerMeshVerticesByCompactIdx">Массив вершин мешей в треугольниках.</param>
        private sealed class SceneData(NativeArray<TriData> triInfos, NativeArray<MeshInfo> meshInfos,
            IReadOnlyList<Vector3>[] perMeshVerticesByCompactIdx) : IDisposable
        {
            /// <summary>
            /// Fields are mutable so lambdas can take them by ref. The vertex lists are borrowed
            /// from the scene and are not disposed.
            /// </summary>
            public NativeArray<TriData> TriInfos = triInfos;
            public NativeArray<MeshInfo> MeshInfos = meshInfos;
            public IReadOnlyList<Vector3>[] PerMeshVerticesByCompactIdx = perMeshVerticesByCompactIdx;

            /// <inheritdoc />
            public void Dispose()
            {
                TriInfos.Dispose();
                MeshInfos.Dispose();
            }
        }
        #endregion
    }
}
