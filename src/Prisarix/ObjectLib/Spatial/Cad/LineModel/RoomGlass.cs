/*
 * Turns a room body into one closed mesh. The contour points are repeated at height zero and at
 * the room height. Each contour triangle gives a floor face and a ceiling face, and each contour
 * edge gives a four-sided wall.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad.ViewParts;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils.Point3d;

public static class RoomGlass
{
    public static GraphicsViewPart Of(RoomBody body)
    {
        Guard.ThrowIf.Argument.IsNull(body);

        var contour = body.Contour;
        var points = contour.Points;
        var triangles = contour.Triangles;
        var height = body.Height;
        var count = points.Length;
        // Point i lies on the floor and point count + i lies above it; four points give floor
        // indices 0–3 and ceiling indices 4–7.
        var vertices = points.Select(point => new Point3d(point.X, point.Y, 0))
            .Concat(points.Select(point => new Point3d(point.X, point.Y, height)))
            .ToArray();
        var indices = ImmutableArray.CreateBuilder<int>(triangles.Length / 3 * 8 + count * 5);
        for (var index = 0; index < triangles.Length; index += 3)
        {
            var first = triangles[index];
            var second = triangles[index + 1];
            var third = triangles[index + 2];

            var i1 = second;
            var i0 = first;

            // Each face starts with its vertex count, and the floor lists its triangle in the
            // reverse order to the ceiling.
            indices.AddRange(new[]
            {
                3, i0, third, i1,
                3, count + i0, count + i1, count + third
            });
        }

        for (var index = 0; index < count; index++)
        {
            // The modulo closes the ring: with four points, the last wall joins point 3 back to
            // point 0.
            var next = (index + 1) % count;

            indices.AddRange(new[]
            {
                4, index, next, count + next, count + index
            });
        }

        return new GraphicsViewPart(true, 0, 0, 0)
        {
            GraphicsEntities = new IShellEntity[]
            {
                new ShellEntity(
                    new Mesh(vertices, indices.ToImmutable()),
                    new EntityColor(0.6, 0.8, 1, 0.2))
            }
        };
    }
}
