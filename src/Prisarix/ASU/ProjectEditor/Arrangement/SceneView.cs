using System;
using System.Windows;
using System.Windows.Media.Media3D;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Камера сцены расстановки: положение, цель и направление вверх.</summary>
    public readonly record struct SceneView(Point3D Position, Point3D Target, Vector3D Up)
    {
        /// <summary>Градусов поворота на одну точку перетаскивания.</summary>
        public const double DegreesPerPoint = 0.4;

        /// <summary>Предельный угол возвышения камеры, градусов.</summary>
        public const double MaxElevation = 89.0;

        /// <summary>На сколько лупа меняет расстояние за один щелчок колеса.</summary>
        public const double ZoomStep = 0.8;

        /// <summary>Наименьшее расстояние до цели.</summary>
        public const double MinDistance = 1.0;

        /// <summary>Наибольшее расстояние до цели.</summary>
        private const double MaxDistance = 1000000.0;

        /// <summary>На сколько обзор шире описанного бокса сцены.</summary>
        private const double Margin = 1.1;

        /// <summary>Направление ввысь, где оно одно.</summary>
        private static readonly Vector3D ZUp = new(0, 0, 1);

        /// <summary>Обзор спереди: сцена целиком помещается в обзор.</summary>
        public static SceneView? Front(IGraphicView? scene, double fieldOfView, Size view)
        {
            // Without a valid box there is nothing to frame, so the caller gets null and keeps its
            // current view.
            if (scene is null || scene.BoundBox.IsInvalid())
                return null;

            var min = scene.BoundBox.Min;
            var max = scene.BoundBox.Max;
            var target = new Point3D((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);

            // A zero-sized view would divide by zero, so the aspect falls back to 1.
            var aspect = view.Width > 0 && view.Height > 0 ? view.Width / view.Height : 1;

            // The box's front face must fit both vertically and, scaled by the aspect,
            // horizontally; the larger of the two governs. For a box 400 wide and 200 tall in a
            // 2:1 view, both give 200.
            var height = Math.Max(max.Z - min.Z, (max.X - min.X) / aspect);
            // Distance is measured from the centre, so half the depth brings the camera to the
            // front face; then the face height with its margin is fitted into the field of view.
            // For a depth of 0, height 200 and a 90-degree field: 1.1 * 100 / tan(45°) = 110.
            var distance = (max.Y - min.Y) / 2 + Margin * height / 2 / Math.Tan(Radians(fieldOfView) / 2);
            // A degenerate box or field of view gives a non-positive distance, and a camera at the
            // target has no gaze direction.
            if (distance <= 0)
                return null;

            // The camera stands on the negative Y side, looking along +Y with Z up.
            return new SceneView(target - new Vector3D(0, distance, 0), target, ZUp);
        }

        /// <summary>Перетаскивание мышью: камера вращается вокруг цели.</summary>
        /// <remarks>
        /// Угол возвышения ограничен, чтобы взгляд не совпадал с направлением вверх.
        /// </remarks>
        public SceneView Orbit(Vector drag)
        {
            var relative = Position - Target;
            var distance = relative.Length;
            if (distance <= 0)
                return this;

            // Rounding can push the ratio slightly beyond ±1, where Asin would return NaN.
            var pitch = Math.Asin(Math.Clamp(relative.Z / distance, -1, 1));
            var azimuth = new Vector(relative.X, relative.Y);

            // На полюсе азимут взгляда не определён; он берётся из направления вверх.
            if (azimuth.Length < distance * 1e-9)
                azimuth = new Vector(Up.X, Up.Y) * (pitch > 0 ? -1 : 1);

            // Dragging right turns the camera the opposite way, so the scene seems to follow the
            // mouse.
            var aside = Math.Atan2(azimuth.Y, azimuth.X) - Radians(drag.X * DegreesPerPoint);
            var steep = Radians(MaxElevation);
            // The elevation is clamped to ±89 degrees so the gaze never becomes parallel to ZUp,
            // which would make ScreenAxes degenerate.
            var up = Math.Clamp(pitch + Radians(drag.Y * DegreesPerPoint), -steep, steep);

            var offset = new Vector3D(Math.Cos(aside) * Math.Cos(up), Math.Sin(aside) * Math.Cos(up), Math.Sin(up)) * distance;
            // The distance to the target is kept, and Up is reset to ZUp even if it was tilted
            // before.
            return new SceneView(Target + offset, Target, ZUp);
        }

        /// <summary>Сдвиг камеры вместе с целью вслед за мышью.</summary>
        public SceneView Pan(Vector drag, double viewHeight, double fieldOfView)
        {
            if (viewHeight <= 0)
                return this;

            var (right, up) = ScreenAxes();
            // The horizontal drag is negated so the scene moves with the cursor, and screen Y
            // grows downward.
            var move = (up * drag.Y - right * drag.X) * PerPoint(viewHeight, fieldOfView);
            return this with { Position = Position + move, Target = Target + move };
        }

        /// <summary>Лупа: ближе и дальше, с тем же местом под курсором.</summary>
        public SceneView Zoom(double notches, Point cursor, Size view, double fieldOfView)
        {
            var distance = (Target - Position).Length;
            if (distance <= 0)
                return this;

            // The factor is clamped so the new distance stays within [MinDistance, MaxDistance].
            // With two notches, 0.8² = 0.64, so a distance of 100 becomes 64.
            var factor = Math.Clamp(Math.Pow(ZoomStep, notches), MinDistance / distance, MaxDistance / distance);
            var under = PointUnder(cursor, view, fieldOfView);
            // Both points are scaled about the point under the cursor, so that point stays fixed
            // on the screen.
            return this with { Position = under + (Position - under) * factor, Target = under + (Target - under) * factor };
        }

        /// <summary>Точка экрана в плоскости цели.</summary>
        public Point3D PointUnder(Point cursor, Size view, double fieldOfView)
        {
            if (view.Width <= 0 || view.Height <= 0)
                return Target;

            var (right, up) = ScreenAxes();
            // The offset from the view centre is converted to scene units on the target plane;
            // screen Y points down, so it is subtracted.
            var move = (right * (cursor.X - view.Width / 2) - up * (cursor.Y - view.Height / 2)) * PerPoint(view.Height, fieldOfView);
            return Target + move;
        }

        /// <summary>Луч из глаза через точку экрана.</summary>
        public SceneRay RayUnder(Point cursor, Size view, double fieldOfView) => new(Position, PointUnder(cursor, view, fieldOfView) - Position);

        /// <summary>
        /// Scene units per screen point at the target's distance. A distance of 100, a 90-degree
        /// field and a 500-point height give 2 * 100 * 1 / 500 = 0.4.
        /// </summary>
        private double PerPoint(double viewHeight, double fieldOfView) => 2 * (Target - Position).Length * Math.Tan(Radians(fieldOfView) / 2) / viewHeight;

        /// <summary>Направления вправо и вверх экрана в пространстве сцены.</summary>
        public (Vector3D Right, Vector3D Up) ScreenAxes()
        {
            var gaze = Target - Position;
            gaze.Normalize();

            var right = Vector3D.CrossProduct(gaze, Up);
            right.Normalize();

            // Right and up come out orthonormal only while the gaze is not parallel to Up; Orbit
            // keeps that true.
            return (right, Vector3D.CrossProduct(right, gaze));
        }

        private static double Radians(double degrees) => degrees * Math.PI / 180;
    }
}
