using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Studio.Forms;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The graph of the graph editor (Prisarix.Studio.Forms.GraphControl) as it paints itself: the axes meet at the
    /// origin of the plot area, inside the control, wherever the control stands in its parent; a natural-log X axis
    /// runs on at e without a jump.
    /// </summary>
    public sealed class GraphControlTests
    {
        [Fact]
        public void The_axes_are_drawn_inside_a_control_that_stands_away_from_its_parents_corner()
        {
            var graph = new PaintedGraph { Left = 100, Top = 60, Width = 200, Height = 150 };
            using var bitmap = new Bitmap(200, 150);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graph.PaintOn(graphics);
            }

            // The X axis runs from the origin (30, 120) to the right; the Y axis from it upward.
            Assert.Contains(Enumerable.Range(118, 5), y => bitmap.GetPixel(100, y).ToArgb() == Color.Red.ToArgb());
            Assert.Contains(Enumerable.Range(28, 5), x => bitmap.GetPixel(x, 70).ToArgb() == Color.Red.ToArgb());
        }

        [Fact]
        public void On_a_natural_log_axis_a_point_at_e_keeps_its_place_next_to_the_points_above_it()
        {
            var graph = new PaintedGraph { Width = 200, Height = 150, xAxisType = GraphControl.GraphType.Ln,
                ShowProjectionXAxes = false, ShowProjectionYAxes = false };
            graph.SetPoints(new List<double> { Math.E, Math.E * Math.E }, new List<double> { 1, 1 });
            using var bitmap = new Bitmap(200, 150);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graph.PaintOn(graphics);
            }

            // e stays e and e squared becomes e + 1, the width's end: the point at e lands at 30 + 140 * e / (e + 1),
            // about 132, and the line runs right of it along the top of the plot (y 20).
            int left = Enumerable.Range(0, 200).First(x => IsGreen(bitmap.GetPixel(x, 20)));
            Assert.InRange(left, 127, 133);
        }

        private static bool IsGreen(Color color) => color.G > 100 && color.R < 128 && color.B < 100;

        private sealed class PaintedGraph : GraphControl
        {
            public void PaintOn(Graphics graphics) => OnPaint(new PaintEventArgs(graphics, ClientRectangle));
        }
    }
}
