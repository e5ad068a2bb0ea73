using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

/// <summary>
///     Provides functionality for projecting 3D points onto a 2D view plane.
/// </summary>
/// <remarks>
///     This static class is intended for internal use and offers methods to transform 3D coordinates into a 2D
///     representation suitable for rendering and occlusion calculations.
/// </remarks>
internal static class DepthProjector
{
    /// <summary>
    ///     Projects a 3D position onto a 2D view plane.
    /// </summary>
    /// <param name="v">Position vector in model space.</param>
    /// <param name="right">Projection right direction.</param>
    /// <param name="up">Projection up direction.</param>
    /// <param name="viewDirection">Projection view direction.</param>
    /// <returns>
    ///     Tuple containing:
    ///     <list type="bullet">
    ///         <item>
    ///             <term><c>x</c></term>
    ///             <description>Horizontal coordinate in the view plane.</description>
    ///         </item>
    ///         <item>
    ///             <term><c>y</c></term>
    ///             <description>Vertical coordinate in the view plane.</description>
    ///         </item>
    ///         <item>
    ///             <term><c>depth</c></term>
    ///             <description>Projected depth along the view direction.</description>
    ///         </item>
    ///     </list>
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static (float x, float y, float depth) Project(in Vector3 v, in Vector3 right, in Vector3 up, in Vector3 viewDirection)
        => (Vector3.Dot(v, right), Vector3.Dot(v, up), Vector3.Dot(v, viewDirection));
}
