using System;
using Prisarix.Common.Guard;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>Левый край и, если задан, низ ряда.</summary>
internal readonly record struct RowOrigin(double Left, double? Bottom = null);

/// <summary>Брус в пространстве сцены.</summary>
internal readonly record struct SceneBox(double X, double Y, double Z, double Width, double Depth, double Height)
{
    /// <summary>Брус как сплошная фигура цвета сцены.</summary>
    public IShellEntity Entity(EntityColor color)
    {
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));
        return SceneBoxes.Box(X, Y, Z, Width, Depth, Height, color);
    }

    /// <summary>
    /// Параметр луча в ближней точке входа в брус либо
    /// <see langword="null"/>, если луч уходит мимо.
    /// </summary>
    public double? Along(Point3d from, Point3d direction) =>
        Reach.Whole
            .Through(from.X, direction.X, X, X + Width)
            ?.Through(from.Y, direction.Y, Y, Y + Depth)
            ?.Through(from.Z, direction.Z, Z, Z + Height)
            ?.Near;

    /// <summary>Промежуток параметра луча, на котором он лежит между плоскостями.</summary>
    private readonly record struct Reach(double Near, double Far)
    {
        /// <summary>
        /// Parameters start at 0, so a box behind the ray's origin is never hit.
        /// </summary>
        public static Reach Whole => new(0, double.PositiveInfinity);

        public Reach? Through(double start, double step, double low, double high)
        {
            // A ray parallel to these planes either lies between them along its whole length or
            // never does.
            if (step is 0) return start >= low && start <= high ? this : null;

            // Dividing by a negative step swaps the entry and exit, so the Min/Max below order
            // them.
            var a = (low - start) / step;
            var b = (high - start) / step;
            var at = new Reach(Math.Max(Near, Math.Min(a, b)), Math.Min(Far, Math.Max(a, b)));
            // An empty overlap means the ray misses this pair of planes, and the null ends the
            // chained check.
            return at.Near <= at.Far ? at : null;
        }
    }
}
