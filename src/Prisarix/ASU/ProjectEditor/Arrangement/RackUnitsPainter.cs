using System;
using System.Windows;
using Prisarix.ASU.Arrangement;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>
    /// Draws the rack units of a belt's field: a line between each two units and their numbers
    /// to the left of the field, fewer numbers when the units are drawn small.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public static class RackUnitsPainter
    {
        #region Members

        /// <summary>
        /// The least a unit is drawn at, in pixels; smaller, nothing is drawn.
        /// </summary>
        private const double SmallestUnit = 4.0;

        /// <summary>
        /// The size a number is drawn at, in unscaled pixels, and the distance it keeps from the
        /// field.
        /// </summary>
        private const double LabelSize = 10.0;
        private const double LabelGap = 4.0;

        #region Constants

        /// <summary>
        /// The least a unit is drawn at, in pixels, for every number to be drawn.
        /// </summary>
        private const double LegibleUnit = 12.0;

        /// <summary>
        /// The step the numbers are drawn by once they are sparse — every fifth unit.
        /// </summary>
        private const int SparseLabelStep = 5;

        /// <summary>
        /// The height of one rack unit, in millimeters.
        /// </summary>
        private const double RackUnit = 44.45;

        /// <summary>
        /// The width of the rack, in millimeters.
        /// </summary>
        private const double RackWidth = 482.6;

        #endregion

        #endregion

        /// <summary>
        /// The step between the numbered units: one number to a unit once each of them is
        /// legible, every fifth otherwise.
        /// </summary>
        /// <param name="unitPixels">The height a unit is drawn at, in pixels.</param>
        /// <returns>The step.</returns>
        public static int LabelStep(double unitPixels) => unitPixels >= LegibleUnit ? 1 : SparseLabelStep;

        /// <summary>
        /// Draws the belt's field as racks, unit by unit where there is room to.
        /// </summary>
        /// <param name="paint">The view being painted.</param>
        /// <param name="transform">How the plate is laid on the view.</param>
        /// <param name="units">The field, where the belt's racks are to be read off it.</param>
        /// <param name="field">The field, in view coordinates.</param>
        internal static void Paint(PlatePaint paint, PlateTransform transform, RackField units, Rect field)
        {
            if (paint == null)
                throw new ArgumentNullException(nameof(paint));

            if (transform == null)
                throw new ArgumentNullException(nameof(transform));

            // One unit is 44.45 mm; at 0.5 pixels per mm it is drawn about 22 pixels tall.
            var unit = RackUnit * transform.Scale;

            if (unit < SmallestUnit)
                return;

            // The racks are measured from plate x 0, RackWidth wide; the lines are cut to
            // whichever is narrower, the rack or the field.
            var origin = transform.ToView(0, 0).X;
            var end = transform.ToView(RackWidth, 0).X;

            var left = Math.Max(origin, field.Left);
            var onField = Math.Min(end, field.Right);

            var pen = paint.Pen("PlateEdgeBrush", 1);

            // The lines between the adjacent units; none at the first and the last edge.
            for (var number = 1; number < units.Units && left < onField; number++)
            {
                // The line above unit number, counted from the bottom, sits at number × RackUnit.
                var up = transform.ToView(0, number * RackUnit).Y;

                if (up < field.Top || up > field.Bottom)
                    continue;

                paint.Context.DrawLine(pen,
                    new Point(left, PlatePaint.Crisp(up)),
                    new Point(onField, PlatePaint.Crisp(up)));
            }

            // Units drawn under LegibleUnit pixels are numbered every fifth only.
            var every = LabelStep(unit);

            for (var index = 0; index < units.Units; index++)
            {
                // The label comes from units.Number, so the numbering is not always the same as
                // the index.
                var number = units.Number(index);

                // Each number is centered on its unit, at index + 0.5 units up.
                var center = (index + 0.5) * RackUnit;
                var up = transform.ToView(0, center).Y;

                // Every step-th number, and always the first one.
                if (number % every != 0 && number != 1)
                    continue;

                if (up < field.Top || up > field.Bottom)
                    continue;

                var text = paint.Label(number.ToString(System.Globalization.CultureInfo.CurrentCulture), LabelSize, "SecondaryTextBrush");

                // Labels are right-aligned LabelGap pixels left of the rack's origin, not of the
                // field, so they stay with the rack when the view is panned.
                paint.Context.DrawText(text, new Point(origin - LabelGap - text.Width, up - text.Height / 2));
            }
        }
    }
}
