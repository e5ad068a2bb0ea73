using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Studio.Forms;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The graph of the graph editor (Prisarix.Studio.Forms.GraphControl) as it paints itself: the axes meet at the
    /// origin of the plot area, inside the control, wherever the control stands in its parent.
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

        private sealed class PaintedGraph : GraphControl
        {
            public void PaintOn(Graphics graphics) => OnPaint(new PaintEventArgs(graphics, ClientRectangle));
        }
    }
}
