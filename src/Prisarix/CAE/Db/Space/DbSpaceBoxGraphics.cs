/*
 * Turns a box given by two corner points into a one-shell DbSpaceGraphics: Create lists eight
 * corners, moves each by the transform, and meshes them.
 */
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

#nullable enable

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Утилита для работы с графикой <see cref="DbSpaceGraphics"/>, характеризующейся боксом.
/// </summary>
public static class DbSpaceBoxGraphics
{

    /// <summary>
    /// Passed to Mesh together with the corner list from Create, so its entries are tied to the
    /// order of those eight corners; change one only with the other.
    /// </summary>
    private static readonly IReadOnlyList<int> BoxFaces = new List<int>()
    {
        4, 0, 1, 2, 3,
        4, 7, 6, 5, 4,
        4, 0, 4, 5, 1,
        4, 1, 5, 6, 2,
        4, 2, 6, 7, 3,
        4, 3, 7, 4, 0,
    };

    /// <summary>
    /// Создание <see cref="DbSpaceGraphics"/>, инициализированной боксом.
    /// </summary>
    /// <param name="min">Минимальная точка.</param>
    /// <param name="max">Максимальная точка.</param>
    /// <param name="transform">Матрица преобразования бокса.</param>
    /// <param name="color">Цвет.</param>
    public static DbSpaceGraphics Create(Point3d min, Point3d max, Matrix3d transform, EntityColor color)
    {
        // Example: min (0,0,0) and max (1,2,3) give corner 0 at (1,0,0) and corner 4 at (1,2,0)
        // before the transform; the first four share min.Y, the last four max.Y.
        var vertices = new List<Point3d>()
        {
            new Point3d(max.X, min.Y, min.Z) * transform,
            new Point3d(max.X, min.Y, max.Z) * transform,
            new Point3d(min.X, min.Y, max.Z) * transform,
            new Point3d(min.X, min.Y, min.Z) * transform,

            new Point3d(max.X, max.Y, min.Z) * transform,
            new Point3d(max.X, max.Y, max.Z) * transform,
            new Point3d(min.X, max.Y, max.Z) * transform,
            new Point3d(min.X, max.Y, min.Z) * transform,
        };

        var element = new ShellEntity(new Mesh(vertices, BoxFaces), color);
        return new DbSpaceGraphics(new List<IShellEntity>() { element });
    }

}
