/*
 * Contract for a 3d view built from shell entities; every transforming method returns an
 * IGraphicView, so calls can be chained.
 */
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Interfaces
{
    public interface IGraphicView
    {
        IReadOnlyList<IShellEntity> Entities { get; }
        BoundBox3d BoundBox { get; }
        IGraphicView Scale(double scale);
        IGraphicView SetSizes(double length, double width, double height);
        IGraphicView SetLength(double value);
        IGraphicView SetWidth(double value);
        IGraphicView SetHeight(double value);
        IGraphicView Rotate(Point3d axis, double angle);
        IGraphicView Move(Point3d axis, double shift);
        IGraphicView GetScaledView3D(IObjectWithDimensions objectWithDimensions);
        BoundBox3d GetBoundBox(IObjectWithDimensions objectWithDimensions);
        /// <summary>
        /// Zip and GZip share one value, so setting either reads back as Zip.
        /// </summary>
        CompressionMethod CompressionMethod { get; set; }
    }
}
