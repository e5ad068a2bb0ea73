using Prisarix.Common.Guard;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>Сплошные коробки, из которых собирается сцена.</summary>
public static class SceneBoxes
{
    /// <summary>Параллелепипед с углом в (x, y, z) и заданными размерами цвета <paramref name="color"/>.</summary>
    public static IShellEntity Box(double x, double y, double z, double width, double depth, double height, EntityColor color)
    {
        // Corners 0-3 form the bottom face and 4-7 the top face, in the same order going round.
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));
        var x2 = x + width;
        var y2 = y + depth;
        var z2 = z + height;
        var corners = new[]
        {
            new Point3d(x, y, z), new Point3d(x2, y, z), new Point3d(x2, y2, z), new Point3d(x, y2, z),
            new Point3d(x, y, z2), new Point3d(x2, y, z2), new Point3d(x2, y2, z2), new Point3d(x, y2, z2),
        };
        // Each face is a count of 4 followed by four corner indices, wound so that each face is
        // listed the same way when seen from outside the box.
        int[] cells = new[]
        {
            4, 0, 3, 2, 1, // снизу
            4, 4, 5, 6, 7, // сверху
            4, 0, 1, 5, 4, // спереди
            4, 1, 2, 6, 5, // справа
            4, 2, 3, 7, 6, // сзади
            4, 3, 0, 4, 7, // слева
        };
        return new ShellEntity(new Mesh(corners, cells), color);
    }
}
