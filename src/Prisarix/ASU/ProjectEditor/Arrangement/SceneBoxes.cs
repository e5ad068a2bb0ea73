using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
///     A box of the scene, built of its eight corners.
/// </summary>
public static class SceneBoxes
{
    /// <summary>
    ///     The box that starts at the given corner and is widened to the given size, in the given color.
    /// </summary>
    public static IShellEntity Box(double x, double y, double z,
        double width, double depth, double height, EntityColor color)
    {
        // The color is required; the sizes are taken as they come.
        Guard.ThrowIf.Argument.IsNull(color);

        double right = x + width, back = y + depth, top = z + height;

        // Corners 0 to 3 make the bottom face and 4 to 7 the top face, going round in the same
        // direction.
        Point3d[] corners =
        [
            new(x, y, z), new(right, y, z), new(right, back, z), new(x, back, z),
            new(x, y, top), new(right, y, top), new(right, back, top), new(x, back, top)
        ];

        // Each face is given as its corner count, 4, then the four corner indexes; the six faces
        // are bottom, top, front, right, back and left.
        int[] sides =
        [
            4, 0, 3, 2, 1,
            4, 4, 5, 6, 7,
            4, 0, 1, 5, 4,
            4, 1, 2, 6, 5,
            4, 2, 3, 7, 6,
            4, 3, 0, 4, 7
        ];

        return new ShellEntity(new Mesh(corners, sides), color);
    }
}
