using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The orthographic view frame used for projection: two axes spanning the image plane, plus the
/// view direction.
/// </summary>
internal readonly struct ProjectionBasis
{
    /// <summary>The horizontal axis of the image plane.</summary>
    public readonly Vector3 Right;

    /// <summary>The vertical axis of the image plane.</summary>
    public readonly Vector3 Up;

    /// <summary>The view-direction vector.</summary>
    public readonly Vector3 ViewDirection;

    /// <summary>
    /// The axes are stored as given, neither normalized nor checked for orthogonality, so callers
    /// must supply a consistent frame.
    /// </summary>
    public ProjectionBasis(in Vector3 right, in Vector3 up, in Vector3 viewDirection)
    {
        Right = right;
        Up = up;
        ViewDirection = viewDirection;
    }

    /// <summary>
    /// The standard right-handed orthographic projection: image-plane <c>x</c> maps to world <c>x</c>,
    /// image-plane <c>y</c> maps to world <c>y</c>, and <c>z</c> is the view direction.
    /// </summary>
    public static ProjectionBasis Standard;

    /// <summary>
    /// Standard is a plain static field, set once here to the unit X, Y and Z axes; any later
    /// assignment changes what every reader sees.
    /// </summary>
    static ProjectionBasis()
    {
        Vector3 right = Vector3.UnitX;
        Vector3 up = Vector3.UnitY;
        Vector3 viewDirection = Vector3.UnitZ;
        Standard = new ProjectionBasis(in right, in up, in viewDirection);
    }
}
