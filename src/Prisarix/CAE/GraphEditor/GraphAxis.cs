/*
 * Draws the two axis lines and three captions: the X axis name, the Y axis name and the graph
 * title. Draw strokes each axis with its own colour and thickness from the GraphItem and then
 * calls DrawTexts. DrawTexts places every caption relative to the axis end points held by
 * GraphContainer, using the current UI culture and the container's typeface and text sizes.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Prisarix.Utils;

namespace Prisarix.CAE.GraphEditor
{
	public class GraphAxis : GraphObject
	{
		public GraphAxis( GraphContainer graphContainer ) : base(graphContainer) {}

		private void DrawTexts(DrawingContext dc)
		{
			var graphItem = GraphContainer.GraphItem;
			var typeface = GraphContainer.Typeface;
			var formattedTextX = new FormattedText(graphItem.NameX, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, typeface, GraphContainer.TextSizeAxis, Brushes.Black);
			var formattedTextY = new FormattedText(graphItem.NameY, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, typeface, GraphContainer.TextSizeAxis, Brushes.Black);
			var formattedGraphName = new FormattedText(graphItem.Name, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, typeface, GraphContainer.TextSizeName, Brushes.Black);
			// The X caption starts just past the right end when XFinalPoint.X is larger than the
			// magnitude of XStartPoint.X; otherwise it ends just left of the start. For example, a
			// start at 40 and an end at 400 place it at 400.
			var pointTextX = GraphContainer.XFinalPoint.X > Math.Abs(GraphContainer.XStartPoint.X) ? GraphContainer.XFinalPoint.X: GraphContainer.XStartPoint.X - formattedTextX.Width;
			// The Y caption sits at whichever end of the Y axis has the larger absolute Y.
			var pointTextY = Math.Abs(GraphContainer.YFinalPoint.Y) > Math.Abs(GraphContainer.YStartPoint.Y) ? GraphContainer.YFinalPoint.Y : GraphContainer.YStartPoint.Y;
			dc.DrawText(formattedTextX, new Point(pointTextX, GraphContainer.XFinalPoint.Y));
			// The caption is right-aligned with a 15-unit gap to the left of the Y axis.
			dc.DrawText(formattedTextY, new Point(GraphContainer.YFinalPoint.X - formattedTextY.Width - 15, pointTextY));
			// The title is centred between the X axis ends and raised 1.7 text heights above
			// YFinalPoint. With ends at 40 and 400 and a title 60 units wide, its left edge is at
			// 190.
			dc.DrawText(formattedGraphName, new Point((GraphContainer.XFinalPoint.X + GraphContainer.XStartPoint.X) / 2 - formattedGraphName.Width / 2, GraphContainer.YFinalPoint.Y - formattedGraphName.Height * 1.7));
		}

		public override void Draw( DrawingContext dc )
		{
			if (dc == null) return;
			var graphItem = GraphContainer.GraphItem;
			var xyPen = new Pen( new SolidColorBrush(CwColorConverter.Convert(graphItem.ColorX)), GraphContainer.GraphItem.ThicknessX);
			var yPen = new Pen( new SolidColorBrush(CwColorConverter.Convert(graphItem.ColorY)), GraphContainer.GraphItem.ThicknessY);
			dc.DrawLine(xyPen, GraphContainer.XStartPoint, GraphContainer.XFinalPoint);
			dc.DrawLine( yPen, GraphContainer.YStartPoint, GraphContainer.YFinalPoint);
			DrawTexts(dc);
		}
	}
}
