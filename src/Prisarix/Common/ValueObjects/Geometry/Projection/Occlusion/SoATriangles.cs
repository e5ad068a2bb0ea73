using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Structure-of-Arrays storage for a batch of target triangles, each with its own
/// in-plane tolerance.
/// </summary>
/// <remarks>
/// <para>
/// The geometry lives in one flat array, channels lined up back to back (V1x&hellip;V3z, then
/// the in-plane tolerance), each <see cref="PaddedCount"/> long. Lane i of every channel is
/// triangle i, so one vector load reads a channel's value for several triangles at once. The
/// count rounds up to the vector width, and the tail holds whatever <see cref="NativeArena"/>
/// put there.
/// </para>
/// <para>
/// The struct is a view: it allocates nothing, owns nothing, and dies with the arena.
/// </para>
/// </remarks>
internal readonly struct SoATriangles
{
    /// <summary>
    /// Points into an arena block the struct does not own; reads through it are only valid while
    /// that arena lives.
    /// </summary>
    private readonly unsafe float* _data;

    /// <summary>
    /// All defaults: null data, zero counts. No read may be made on it, since every read
    /// dereferences the pointer.
    /// </summary>
    public static readonly SoATriangles Empty;

    internal unsafe SoATriangles(float* data, int paddedCount, int count)
    {
        _data = data;
        PaddedCount = paddedCount;
        Count = count;
    }

    #region Layout

    /// <summary>
    /// V1x, V1y, V1z, V2x, V2y, V2z, V3x, V3y, V3z, then the in-plane tolerance.
    /// </summary>
    public const int ChannelsPerTriangle = 10;

    public const int V1XChannel = 0;
    public const int V1YChannel = 1;
    public const int V1ZChannel = 2;
    public const int V2XChannel = 3;
    public const int V2YChannel = 4;
    public const int V2ZChannel = 5;
    public const int V3XChannel = 6;
    public const int V3YChannel = 7;
    public const int V3ZChannel = 8;
    public const int InPlaneToleranceChannel = 9;

    #endregion

    #region Properties

    /// <summary>
    /// The length every channel is stored at: the triangle count rounded up to the vector width.
    /// </summary>
    public int PaddedCount { get; }

    /// <summary>The real triangles, without the lanes padding added.</summary>
    public int Count { get; }

    #endregion

    #region Reads

    // Each read reinterprets the floats of one channel starting at lane i as a vector; no
    // range check is made.

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V1X(int i) => LoadChannel(V1XChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V1Y(int i) => LoadChannel(V1YChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V1Z(int i) => LoadChannel(V1ZChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V2X(int i) => LoadChannel(V2XChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V2Y(int i) => LoadChannel(V2YChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V2Z(int i) => LoadChannel(V2ZChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V3X(int i) => LoadChannel(V3XChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V3Y(int i) => LoadChannel(V3YChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> V3Z(int i) => LoadChannel(V3ZChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Vector<float> InPlaneTolerance(int i) => LoadChannel(InPlaneToleranceChannel, i);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private unsafe Vector<float> LoadChannel(int channel, int i)
        => Unsafe.As<float, Vector<float>>(
            ref Unsafe.AsRef<float>(_data + PaddedCount * channel + i));

    #endregion

    #region Construction

    /// <summary>
    /// Fills one batch in place: channels lined up back to back, one triangle per lane
    /// position. <see cref="Add"/> advances by one triangle &mdash; every channel is the same
    /// length &mdash; and in its natural order: the vertices, then the in-plane tolerance. The
    /// count given at construction has to equal the triangles added.
    /// </summary>
    public struct Builder
    {
        private readonly unsafe float* _data;

        // The length every channel is stored at: the count the kernel pads to. Not the count
        // asked for.
        private readonly int _paddedCount;
        private readonly int _count;
        /// <summary>
        /// Lane the next Add writes; nothing checks it against the count, so extra Adds write past
        /// each channel.
        /// </summary>
        private int        _cursor;

        internal unsafe Builder(int count, NativeArena arena)
        {
            _cursor = 0;
            _count = count;

            // No block is taken for an empty batch, so data stays null and Build returns Empty.
            if (count == 0)
            {
                _paddedCount = 0;
                _data = default;
                return;
            }

            // One arena block fills the bill exactly &mdash; ten channels at the padded length.
            _paddedCount = Simd.PadToWidth(count);
            // The padded lanes are left as allocated; reads across them see whatever the arena
            // held.
            _data        = arena.Alloc<float>(ChannelsPerTriangle * _paddedCount);
        }

        /// <summary>
        /// <paramref name="inPlaneTolerance"/> is the decision the caller already made, and 0
        /// where it has none.
        /// </summary>
        public unsafe void Add(
            in Vector3 v1, in Vector3 v2, in Vector3 v3,
            float      inPlaneTolerance)
        {
            // Channels are laid out back to back, so channel k for this lane is at k * stride +
            // cursor.
            int     stride = _paddedCount;
            float*  data   = _data;

            data[                   _cursor] = v1.X;
            data[    stride       + _cursor] = v1.Y;
            data[    stride * 2   + _cursor] = v1.Z;

            data[    stride * 3   + _cursor] = v2.X;
            data[    stride * 4   + _cursor] = v2.Y;
            data[    stride * 5   + _cursor] = v2.Z;

            data[    stride * 6   + _cursor] = v3.X;
            data[    stride * 7   + _cursor] = v3.Y;
            data[    stride * 8   + _cursor] = v3.Z;

            data[    stride * 9   + _cursor] = inPlaneTolerance;

            // One step per triangle moves every channel along together, because they all share the
            // one cursor.
            _cursor++;
        }

        /// <summary>
        /// An empty input yields <see cref="SoATriangles.Empty"/>.
        /// </summary>
        public readonly unsafe SoATriangles Build()
            => _count == 0 ? Empty : new SoATriangles(_data, _paddedCount, _count);
    }

    #endregion
}
