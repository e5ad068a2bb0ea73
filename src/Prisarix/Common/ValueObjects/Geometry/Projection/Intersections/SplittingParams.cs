namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

using System.Runtime.CompilerServices;

/// <summary>A single edge's splitting params — implicit endpoints
/// (param = 0 start, param = 1 end) plus refined interior params.</summary>
/// <remarks>
/// <para>Logical layout: <c>[start(0), ...sorted-unique interior..., end(1)]</c>
/// — length <c>InteriorCount + 2</c>. The start/end values are returned for
/// <c>[0]</c> / <c>[Count - 1]</c> instead of being stored in the buffer.</para>
/// <para>Instances are produced by <see cref="SilhouetteSplitting"/> and paired
/// with an edge in <see cref="EdgeSplitting"/>.</para>
/// </remarks>
internal readonly unsafe struct SplittingParams
{
    /// <summary>
    /// Endpoint params are never stored; the indexer returns them for slots 0 and Count - 1.
    /// </summary>
    public const float StartParam = 0f;
    public const float EndParam = 1f;

    /// <summary>Start of the interior params. The caller owns the storage.</summary>
    private readonly float* _params;

    /// <summary>Number of interior params — equal to the consolidated per-edge
    /// dedup count.</summary>
    private readonly int _interiorCount;

    /// <param name="interiorParams">Pointer to the sorted-unique interior params.</param>
    /// <param name="interiorCount">Number of interior params, i.e.
    /// <c>Count - 2</c>.</param>
    internal SplittingParams(float* interiorParams, int interiorCount)
    {
        // The pointer is only read for slots 1 to InteriorCount, so it may be null when the count
        // is 0.
        _params = interiorParams;
        _interiorCount = interiorCount;
    }

    /// <summary>Number of interior params carried by this edge (excludes the two
    /// implicit endpoints). The dedup count produced by
    /// <c>SilhouetteSplitting.SortDedup</c>.</summary>
    public int InteriorCount => _interiorCount;

    /// <summary>Total slot count including the two implicit endpoints, so always
    /// <see cref="InteriorCount"/> <c>+ 2</c>.</summary>
    public int Count => _interiorCount + 2;

    /// <summary>
    /// Accesses the parameter at the specified index, where implicit splitting params are
    /// handled transparently.
    /// </summary>
    /// <param name="index">The zero-based index of the parameter. Must be within bounds
    /// to avoid exceptions.</param>
    /// <returns>
    /// A <see cref="float"/> representing the value of the parameter at the specified index.
    /// If the index corresponds to the <see cref="StartParam"/> or <see cref="EndParam"/>,
    /// the respective implicit value is returned instead of looking into the internal array.
    /// </returns>
    public float this[int index]
    {
        // With no interior params Count is 2, and slots 0 and 1 give 0 and 1. Slot i with 0 < i <
        // Count - 1 maps to stored slot i - 1; other indexes are not checked.
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => index == 0
            ? SplittingParams.StartParam
            : index == Count - 1
                ? SplittingParams.EndParam
                : _params[index - 1];
    }
    
    /// <summary>
    /// Both endpoints are excluded, so params of exactly 0 or 1 are not inside.
    /// </summary>
    public static bool SplittingPointIsStrictlyInsideEdge(float param) => param > 0f && param < 1f;
}
