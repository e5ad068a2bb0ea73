/*
 * Renders a data series onto a WPF DrawingContext, taking points, colours and thicknesses from the
 * shared GraphContainer and its GraphItem. Draw asks for path figures, either a smoothed spline or
 * a straight polyline depending on IsInterpolate, strokes them, and then marks each point with a
 * filled circle. If the polyline builder finds no points it returns null, and Draw exits before
 * drawing anything, point markers included.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Prisarix.Utils;

namespace Prisarix.CAE.GraphEditor
{
	public class Graph : GraphObject
	{
		public Graph( GraphContainer graphContainer ) : base(graphContainer)
		{
		}

		public override void Draw( DrawingContext dc )
		{
			var drawingGroup = new DrawingGroup();
			var graphItem = GraphContainer.GraphItem;
			var graphics = graphItem.IsInterpolate ? CreateInterpolatedGraph() : CreateNotInterpolatedGraph();
			if (graphics == null) return;
			var pathGeometry = new PathGeometry(graphics);
			var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(graphItem.GraphColor)), graphItem.GraphLineThickness);
			// The fill brush is null, so only the outline is stroked, and the figures are open, so
			// the last point is not joined back to the first.
			drawingGroup.Children.Add(new GeometryDrawing(null, pen, pathGeometry));
			dc.DrawDrawing(drawingGroup);
			DrawPoints(dc);
		}

		private void DrawPoints( DrawingContext dc )
		{
			var graphItem = GraphContainer.GraphItem;
			foreach( var point in GraphContainer.Points )
			{
				// Both radii are GraphLineThickness times PointThickness, which makes a circle; a
				// line thickness of 2 and a PointThickness of 1.5 give a radius of 3.
				dc.DrawEllipse(new SolidColorBrush(CwColorConverter.Convert(graphItem.PointColor)), null, point,
				               graphItem.GraphLineThickness*graphItem.PointThickness,
				               graphItem.GraphLineThickness*graphItem.PointThickness);
			}
		}

		private List<PathFigure> CreateNotInterpolatedGraph()
		{
			var polyLineSegment = new PolyLineSegment(GraphContainer.Points, true);
			for (int i = 0; i < polyLineSegment.Points.Count; i++)
			{
				var point = polyLineSegment.Points[i];
				point.X = GraphContainer.ConvertX(point.X);
				point.Y = GraphContainer.ConvertX(point.Y);
			}
			var graph = new List<PathSegment> {polyLineSegment};
			// PathFigure needs a start point, which is taken from index 0, so an empty point list
			// gives null rather than an empty figure list.
			return polyLineSegment.Points.Count == 0
			       	? null
			       	: new List<PathFigure> { new PathFigure(polyLineSegment.Points[0], graph, false) };
		}

		private List<PathFigure> CreateInterpolatedGraph()
		{
			var figures = new List<PathFigure>();
			
			var pointList = new PointCollection(GraphContainer.Points);
			for( var i = 0; i < pointList.Count; i++ )
			{
				var point = pointList[i];
				point.X = GraphContainer.ConvertX(point.X);
				point.Y = GraphContainer.ConvertX(point.Y);
			}
			figures.Add(WpfSplineCreator.CreateSpline(pointList, 0.35));

			return figures;
		}
	}
}
