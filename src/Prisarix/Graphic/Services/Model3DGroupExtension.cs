/*
 * Computes the axis-aligned box that encloses the direct GeometryModel3D children of a
 * Model3DGroup, and returns it as a corner position plus a size. Nested groups and other child
 * types are not inspected. A group without geometry gives a zero-size box at the origin.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;
using Prisarix.Extensions;

namespace Prisarix.Graphic.Services
{
  public static class Model3DGroupExtension
  {
    public static BoundingBox GetBoundingBox(this Model3DGroup group)
    {
      var geometries = group.Children.OfType<GeometryModel3D>().ToList();

      if (geometries.IsEmpty())
      {
        return new BoundingBox
        (
          position: new Point3D(0, 0, 0),
          size:     new Vector3D(0, 0, 0)
        );
      }

      // min and max start at opposite infinities so that the first geometry's bounds replace them.
      var min = new Point3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
      var max = new Vector3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
      foreach (var geometry in geometries)
      {
        var bounds = geometry.Bounds;
        
        min = new Point3D
        (
          x:Math.Min(min.X, bounds.X),
          y:Math.Min(min.Y, bounds.Y),
          z:Math.Min(min.Z, bounds.Z)
        );
        max = new Vector3D
        (
          x:Math.Max(max.X, bounds.X+bounds.SizeX),
          y:Math.Max(max.Y, bounds.Y+bounds.SizeY),
          z:Math.Max(max.Z, bounds.Z+bounds.SizeZ)
        );
      }
      // Turns the far corner into a size. Example: bounds at (0,0,0) with size (2,2,2) and at
      // (1,-1,0) with size (3,1,1) give min (0,-1,0), max (4,2,2) and size (4,3,2).
      max -= (Vector3D)min;
      return new BoundingBox(min, max);
    }
  }
}
