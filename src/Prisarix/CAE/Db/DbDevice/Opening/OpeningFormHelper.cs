/*
 * Builds the 3D shells that DbOpening.Db3dView shows, each centered on the origin: either a box
 * with depth along X, width along Y and height along Z, or a 16-sided tube along X. Each shape is
 * a flat point list handed to MeshFactory.CreateFrom3PointsFaces, three points per triangle, and
 * then wrapped in a ShellEntity with the same color values in both cases.
 */
using System;
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Помощник работы с формами отверстия
/// </summary>
public static class OpeningFormHelper
{
    /// <summary>
    /// Возвращает <see cref="IShellEntity" /> прямоугольной формы
    /// </summary>
    /// <param name="dbOpening">Отверстие</param>
    public static IShellEntity GetRectangleForm(DbOpening dbOpening)
    {
        // Every coordinate below is plus or minus half of one of these sizes, which centers the
        // box on the origin.
        double depth = dbOpening.Depth;
        double width = dbOpening.Width;
        double height = dbOpening.Height;

        // The 24 points make eight triangles, two each for the bottom (z = -height/2), the top,
        // and the sides at y = -width/2 and y = +width/2. No triangles lie at x = ±depth/2, so the
        // box is open at both ends along X.
        var mesh = MeshFactory.CreateFrom3PointsFaces(new List<Point3d>
        {
            new(-depth / 2, -width / 2, -height / 2),
            new(-depth / 2, width / 2, -height / 2),
            new(depth / 2, -width / 2, -height / 2),
            new(depth / 2, width / 2, -height / 2),
            new(-depth / 2, width / 2, -height / 2),
            new(depth / 2, -width / 2, -height / 2),
            new(-depth / 2, -width / 2, height / 2),
            new(-depth / 2, width / 2, height / 2),
            new(depth / 2, -width / 2, height / 2),
            new(depth / 2, width / 2, height / 2),
            new(-depth / 2, width / 2, height / 2),
            new(depth / 2, -width / 2, height / 2),
            new(-depth / 2, -width / 2, -height / 2),
            new(-depth / 2, -width / 2, height / 2),
            new(depth / 2, -width / 2, -height / 2),
            new(depth / 2, -width / 2, height / 2),
            new(-depth / 2, -width / 2, height / 2),
            new(depth / 2, -width / 2, -height / 2),
            new(-depth / 2, width / 2, -height / 2),
            new(-depth / 2, width / 2, height / 2),
            new(depth / 2, width / 2, -height / 2),
            new(depth / 2, width / 2, height / 2),
            new(-depth / 2, width / 2, height / 2),
            new(depth / 2, width / 2, -height / 2)
        });

        var color = new EntityColor(1, 1, 1, 0.2);
        return new ShellEntity(mesh, color);
    }

    /// <summary>
    /// Возвращает <see cref="IShellEntity" /> окружности
    /// </summary>
    /// <param name="dbOpening">Отверстие</param>
    public static IShellEntity GetCircleForm(DbOpening dbOpening)
    {
        // Both values are halved, so the tube runs from -length to +length along X, and the radius
        // is half the diameter.
        double length = dbOpening.Length / 2;
        double radius = dbOpening.Diameter / 2;

        int numberPolygonSides = 16;
        var points = new List<Point3d>();
        for (int i = 0; i < numberPolygonSides; i++)
        {
            // The previous angle uses i - 1, so for i = 0 it is -22.5°, the same point that i = 15
            // gives at 337.5°. This closes the ring without a wrap-around index. Sine gives Y and
            // cosine gives Z, so at i = 0 the current point sits at y = 0, z = radius.
            double y1 = Math.Sin(2 * Math.PI * (i - 1) / numberPolygonSides) * radius;
            double z1 = Math.Cos(2 * Math.PI * (i - 1) / numberPolygonSides) * radius;
            double y2 = Math.Sin(2 * Math.PI * i / numberPolygonSides) * radius;
            double z2 = Math.Cos(2 * Math.PI * i / numberPolygonSides) * radius;
            // Two triangles per side form the rectangle between the two ends. Sixteen sides give
            // 96 points, or 32 triangles, and no end caps are built.
            points.AddRange(new List<Point3d>
            {
                new(length, y1, z1),
                new(-length, y1, z1),
                new(-length, y2, z2),
                new(length, y1, z1),
                new(length, y2, z2),
                new(-length, y2, z2)
            });
        }

        var mesh = MeshFactory.CreateFrom3PointsFaces(points);

        var color = new EntityColor(1, 1, 1, 0.2);
        return new ShellEntity(mesh, color);
    }
}
