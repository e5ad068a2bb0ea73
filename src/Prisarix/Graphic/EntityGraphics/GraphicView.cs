/*
 * Holds shell entities sorted by descending alpha and a bounding box computed once at construction
 * from those shells. Every transform (Scale, SetSizes, Rotate, Move, SetLength, SetWidth,
 * SetHeight, GetScaledView3D) asks each shell for its transformed result and wraps the results in
 * a new GraphicView, which sorts them again and recomputes the bounds. Resize factors come from
 * the current box extents. A method returns this when a needed extent is within 0.00001 of zero.
 * GetBoundBox works out the scaled box without building a new view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;
using Prisarix.Studio;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public sealed class ShellEntityTransparencyComparer : IComparer<IShellEntity>
{
    /// <summary>
    /// Sorts by descending alpha so opaque shells come first and transparent ones last. A null on
    /// either side counts as equal.
    /// </summary>
    public int Compare(IShellEntity x, IShellEntity y)
    {
        if (x == null || y == null)
        {
            return 0;
        }

        // y's alpha is compared with x's, which reverses the usual order: x alpha 255 and y alpha
        // 128 give a negative result, so x sorts before y.
        var color1Alpha = y.Color.Color.A;
        return color1Alpha.CompareTo(x.Color.Color.A);
    }
}

public sealed class GraphicView : IGraphicView
{
    public GraphicView(IReadOnlyList<IShellEntity> entities)
    {
        // The input is copied so the sort below leaves the caller's list in its original order.
        List<IShellEntity> result = new List<IShellEntity>(entities);
        // An insertion sort keeps shells with equal alpha in their original order.
        result.InsertionSort(new ShellEntityTransparencyComparer());
        Entities = result;
        // CalcBoundBox reads Entities, so it must run after the assignment above.
        BoundBox = CalcBoundBox();
    }

    /// <summary>
    /// Chains to the one-argument constructor, so sorting and bounds are done before the
    /// compression method is stored.
    /// </summary>
    public GraphicView(IReadOnlyList<IShellEntity> entities, CompressionMethod compressionMethod) : this(entities)
    {
        // Views returned by the transform methods use the one-argument constructor, so they keep
        // the default CompressionMethod.
        CompressionMethod = compressionMethod;
    }

    public CompressionMethod CompressionMethod { get; set; }

    private BoundBox3d CalcBoundBox()
    {
        // If no shell qualifies, the box is returned as the parameterless constructor leaves it.
        BoundBox3d boundBox3D = new();

        for (int i = 0; i < Entities.Count; i++)
        {
            // Null shells and shells without a mesh are skipped.
            if (Entities[i]?.Mesh != null)
            {
                // Only meshes with more than two face entries add to the bounds, so near-empty
                // meshes do not stretch the box.
                if (Entities[i]?.Mesh.Faces.Count > 2)
                {
                    boundBox3D.AddBoundBox(Entities[i].BoundBox);
                }
            }
        }

        return boundBox3D;
    }

    public IReadOnlyList<IShellEntity> Entities { get; }
    public BoundBox3d BoundBox { get; }

    public IGraphicView Scale(double scale)
    {
        // The single factor is passed to each shell, so all axes scale alike.
        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            shellEntities[index] = Entities[index].Scale(scale);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView SetSizes(double length, double width, double height)
    {
        // Extents per axis are Max minus Min of the box built at construction.
        Point3d curSizes = BoundBox.Max - BoundBox.Min;
        // A flat extent on any axis would divide by zero, so the view is returned unchanged.
        if (curSizes.X.IsZero(0.00001) || curSizes.Y.IsZero(0.00001) || curSizes.Z.IsZero(0.00001))
        {
            return this;
        }

        // The scale is the target size over the current size, e.g. length 2 over extent 4 gives
        // 0.5; Abs keeps negative targets from mirroring the shape.
        double scaleX = Math.Abs(length / curSizes.X);
        double scaleY = Math.Abs(width / curSizes.Y);
        double scaleZ = Math.Abs(height / curSizes.Z);


        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            shellEntities[index] = Entities[index].Scale(scaleX, scaleY, scaleZ);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView Rotate(Point3d axis, double angle)
    {
        // Axis and angle are forwarded unchanged to each shell's Rotate.
        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            shellEntities[index] = Entities[index].Rotate(axis, angle);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView Move(Point3d axis, double shift)
    {
        // Axis and shift are forwarded unchanged to each shell's Move.
        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            shellEntities[index] = Entities[index].Move(axis, shift);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView SetLength(double value)
    {
        // Only the X extent matters here, so a flat Y or Z does not block the resize.
        Point3d curSizes = BoundBox.Max - BoundBox.Min;
        if (curSizes.X.IsZero(0.00001))
        {
            return this;
        }

        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            // Only X is rescaled; the other axes keep factor 1.
            shellEntities[index] = Entities[index].Scale(value / curSizes.X, 1, 1);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView SetWidth(double value)
    {
        Point3d curSizes = BoundBox.Max - BoundBox.Min;
        if (curSizes.Y.IsZero(0.00001))
        {
            return this;
        }

        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            // Same as SetLength but on Y: value 3 over an extent of 6 gives factor 0.5.
            shellEntities[index] = Entities[index].Scale(1, value / curSizes.Y, 1);
        }

        return new GraphicView(shellEntities);
    }

    public IGraphicView SetHeight(double value)
    {
        Point3d curSizes = BoundBox.Max - BoundBox.Min;
        if (curSizes.Z.IsZero(0.00001))
        {
            return this;
        }

        int shellsCount = Entities.Count;
        IShellEntity[] shellEntities = new IShellEntity[shellsCount];

        for (var index = 0; index < shellsCount; index++)
        {
            // Same as SetLength but on Z, with X and Y kept at factor 1.
            shellEntities[index] = Entities[index].Scale(1, 1, value / curSizes.Z);
        }

        return new GraphicView(shellEntities);
    }

    /// <summary>
    /// Width maps to X, Depth to Y and Height to Z. A degenerate view is returned unscaled.
    /// </summary>
    public IGraphicView GetScaledView3D(IObjectWithDimensions objectWithDimensions)
    {
        // Dimensions that fail IsCorrect leave the view as it is.
        if (!objectWithDimensions.IsCorrect())
        {
            return this;
        }

        BoundBox3d boundBox = BoundBox;
        Point3d curSizes = boundBox.Max - boundBox.Min;
        // An invalid box, such as one with no qualifying meshes, also returns the view unscaled.
        if (boundBox.IsInvalid() || curSizes.X.IsZero(0.00001) || curSizes.Y.IsZero(0.00001) ||
            curSizes.Z.IsZero(0.00001))
        {
            return this;
        }

        var xScale = Math.Abs(objectWithDimensions.Width / curSizes.X);
        var yScale = Math.Abs(objectWithDimensions.Depth / curSizes.Y);
        var zScale = Math.Abs(objectWithDimensions.Height / curSizes.Z);

        // The list passed in is copied and sorted again by the constructor.
        return new GraphicView(Entities.Select(v => v.Scale(xScale, yScale, zScale)).ToList().AsReadOnly());
    }

    public BoundBox3d GetBoundBox(IObjectWithDimensions objectWithDimensions)
    {
        // Without valid dimensions, the unscaled box of this view is returned.
        if (!objectWithDimensions.IsCorrect())
        {
            return BoundBox;
        }

        // A new box is built so that scaling it does not change this view's own BoundBox.
        BoundBox3d boundBox = new(BoundBox.Max, BoundBox.Min);
        Point3d curSizes = boundBox.Max - boundBox.Min;
        if (boundBox.IsInvalid() || curSizes.X.IsZero(0.00001) || curSizes.Y.IsZero(0.00001) ||
            curSizes.Z.IsZero(0.00001))
        {
            // This returns the copy, not the view's own BoundBox instance, even though nothing was
            // scaled.
            return boundBox;
        }

        // Same factors as GetScaledView3D: Width over X extent, Depth over Y, Height over Z.
        var xScale = Math.Abs(objectWithDimensions.Width / curSizes.X);
        var yScale = Math.Abs(objectWithDimensions.Depth / curSizes.Y);
        var zScale = Math.Abs(objectWithDimensions.Height / curSizes.Z);

        boundBox.Scale(xScale, yScale, zScale);

        return boundBox;
    }
}
