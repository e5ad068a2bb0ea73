/*
 * Draws a background grid with value captions onto a WPF drawing context, using the bounds, steps,
 * colors and conversions held by the owning graph container. Draw runs four loops that each start
 * at the container's initial point and step outward: right and left along X, then up and down
 * along Y. Each loop draws one full-length line per step and calls DrawCaption to label it. Both
 * loops on an axis start at the initial point, so the line through it is drawn twice.
 */
using System.Windows;
using System.Windows.Media;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.CAE.GraphEditor
{
    public class Grid : GraphObject
    {
        public Grid(GraphContainer graphContainer) : base(graphContainer)
        {
        }

        public override void Draw(DrawingContext dc)
        {
            // A null context draws nothing.
            if (dc == null)
                return;

            var graphItem = GraphContainer.GraphItem;
            // One pen, built from the graph item's grid color and thickness, is shared by every
            // line in this pass.
            var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(graphItem.GridColor)), graphItem.ThicknessGrid);

            // StepX must be positive or this loop and the next never end. Vertical lines run from
            // the initial X rightward while below XFinalPoint.X, spanning YStartPoint.Y to
            // YFinalPoint.Y.
            for (var x = GraphContainer.InitialPoint.X; x < GraphContainer.XFinalPoint.X; x += GraphContainer.StepX)
            {
                dc.DrawLine(pen, new Point(x, GraphContainer.YStartPoint.Y), new Point(x, GraphContainer.YFinalPoint.Y));
                DrawCaption(dc, x, true);
            }

            // Walks leftward from the initial X while above XStartPoint.X.
            for (var x = GraphContainer.InitialPoint.X; x > GraphContainer.XStartPoint.X; x -= GraphContainer.StepX)
            {
                dc.DrawLine(pen, new Point(x, GraphContainer.YStartPoint.Y), new Point(x, GraphContainer.YFinalPoint.Y));
                DrawCaption(dc, x, true);
            }

            // Walks from the initial Y while Y is above YFinalPoint.Y, decreasing Y. StepY must be
            // positive for this loop and the next to end.
            for (var y = GraphContainer.InitialPoint.Y; y > GraphContainer.YFinalPoint.Y; y -= GraphContainer.StepY)
            {
                dc.DrawLine(pen, new Point(GraphContainer.XStartPoint.X, y), new Point(GraphContainer.XFinalPoint.X, y));
                DrawCaption(dc, y, false);
            }

            // Walks from the initial Y the other way, increasing Y while below YStartPoint.Y.
            for (var y = GraphContainer.InitialPoint.Y; y < GraphContainer.YStartPoint.Y; y += GraphContainer.StepY)
            {
                dc.DrawLine(pen, new Point(GraphContainer.XStartPoint.X, y), new Point(GraphContainer.XFinalPoint.X, y));
                DrawCaption(dc, y, false);
            }
        }

        /// <summary>
        /// Labels one grid line at screen coordinate value; isX picks whether it is a vertical line
        /// (X caption) or a horizontal one (Y caption).
        /// </summary>
        private void DrawCaption(DrawingContext dc, double value, bool isX)
        {
            var graphItem = GraphContainer.GraphItem;
            var typeface = GraphContainer.Typeface;
            // The screen coordinate is mapped back to a graph value; the Y coordinate is negated
            // before UnConvertY, the X one is passed as is.
            var text = isX ? DoubleParser.ToString(GraphContainer.UnConvertX(value), null) : DoubleParser.ToString(GraphContainer.UnConvertY(-value), null);
            var formattedText = new FormattedText(text, System.Threading.Thread.CurrentThread.CurrentUICulture,
                                                  FlowDirection.LeftToRight,
                                                  typeface, GraphContainer.GraphItem.СaptionSizeGrid,
                                                  Brushes.Black);
            var point = new Point();
            if (isX)
            {
                // X captions start half the text width right of the line and sit one caption size
                // below XStartPoint.Y.
                point.X = value + formattedText.Width / 2.0;
                point.Y = GraphContainer.XStartPoint.Y + graphItem.СaptionSizeGrid;
            }
            else
            {
                // Y captions end one caption size left of YStartPoint.X, with their bottom edge on
                // the line.
                point.X = GraphContainer.YStartPoint.X - graphItem.СaptionSizeGrid - formattedText.Width;
                point.Y = value - formattedText.Height;
            }
            dc.DrawText(formattedText, point);
        }
    }
}
