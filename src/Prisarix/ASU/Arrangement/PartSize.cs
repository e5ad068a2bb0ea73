using System;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// The cube of one detail: its width, height and depth.
/// </summary>
public readonly record struct PartSize(double Width, double Height, double Depth)
{
    /// <summary>Tolerance for comparing two sizes, in millimetres.</summary>
    private const double Tolerance = 1.0;

    /// <summary>
    /// Reads the cube of an object. A part with correct dimensions gives them; otherwise
    /// the bounds of its 3D graphics are taken instead.
    /// </summary>
    /// <param name="record">The object; may be absent.</param>
    /// <returns>The cube; absent when the object has none, as a model with no graphics.</returns>
    public static PartSize? Of(IDbGraphicProvider? @record)
    {
        // With no object there is nothing to measure, so no cube is given rather than a zero one.
        if (@record is null)
            return null;

        // Dimensions stored on the part win over graphics; only when they are not correct are the
        // model bounds used.
        if (@record.IsCorrect())
            return new(@record.Width, @record.Height, @record.Depth);

        // Either the 3D view or its graphics may be missing; both cases give no cube.
        var bounds = @record.Db3dView?.GraphicView?.BoundBox;
        return bounds is null ? null : OfBounds(bounds);
    }

    /// <summary>
    /// Reads the cube of a 3D model whose size is not selected automatically, from the
    /// bounds of its graphics.
    /// </summary>
    /// <param name="record">The object; may be absent.</param>
    /// <returns>The cube; absent when the object has no such model or its graphics are empty.</returns>
    public static PartSize? OfUnfittedModel(IDbGraphicProvider? @record)
    {
        // Only models whose size is not picked automatically are read here; an auto-sized model or
        // a missing one gives no cube.
        if (@record?.Db3dView is not { AutoSelectSize: false } model)
            return null;

        var view = model.GraphicView;
        // A view with no entities has no meaningful bounds, so it gives no cube rather than
        // reading the box.
        return view is not null && view.Entities.Count > 0
            ? OfBounds(view.BoundBox)
            : null;
    }

    /// <summary>
    /// Decides whether this detail is alike the one sized <paramref name="other"/> —
    /// within one millimetre on every axis.
    /// </summary>
    /// <param name="other">The cube of the other detail.</param>
    public bool Matches(PartSize other) =>
        Math.Abs(Width - other.Width) <= Tolerance &&
        Math.Abs(Height - other.Height) <= Tolerance &&
        Math.Abs(Depth - other.Depth) <= Tolerance;

    /// <summary>
    /// Reads the cube of a bounds box — the width along X, the height along Z and the depth
    /// along Y — or absent, when the box is invalid or flat on some axis.
    /// </summary>
    private static PartSize? OfBounds(Prisarix.Utils.Geometry3d.BoundBox3d bounds)
    {
        if (bounds.IsInvalid())
            return null;

        // The scene is Z-up, so height comes from Z and depth from Y; a box 600 by 400 by 200 on
        // X, Y, Z gives width 600, height 200, depth 400.
        var size = new PartSize(
            bounds.Max.X - bounds.Min.X,
            bounds.Max.Z - bounds.Min.Z,
            bounds.Max.Y - bounds.Min.Y);

        // A box flat on any axis gives no cube, so every cube given has all three sides above
        // zero.
        return size.Width > 0 && size.Height > 0 && size.Depth > 0
            ? size
            : null;
    }
}
