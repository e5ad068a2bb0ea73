/*
 * Turns a door template into a black line drawing for WPF binding. Each segment's approximated
 * points become consecutive line pieces with Y negated, and all points are scaled so the larger
 * side of the bounding box is MaxImageSize units. Non-template values, and templates with no
 * drawable segment, give null. The converter is one-way.
 */
#nullable enable

namespace Prisarix.CAE.RoomsAndFloors
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    public class DoorTemplateToImageConverter : IValueConverter
    {
        #region  Fields - Private

        private const double MaxImageSize = 100;

        #endregion

        #region  Methods - Public

        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not DoorTemplate doorTemplate)
            {
                return null;
            }

            var drawingGroup = new DrawingGroup();
            var brush = new SolidColorBrush(Colors.Black);
            var pen = new Pen(brush, 1);

            var lines = GetLineGeometries(doorTemplate);

            if (lines.Count == 0)
            {
                return null;
            }

            // GetScaleCoef reads lines[0], which the empty check above guarantees exists.
            var scaleCoef = GetScaleCoef(lines);

            foreach (var line in lines)
            {
                // SetValue writes the scaled points back into each LineGeometry before it is
                // wrapped in a GeometryDrawing.
                line.SetValue(LineGeometry.StartPointProperty, new Point(line.StartPoint.X * scaleCoef, line.StartPoint.Y * scaleCoef));
                line.SetValue(LineGeometry.EndPointProperty, new Point(line.EndPoint.X * scaleCoef, line.EndPoint.Y * scaleCoef));
                
                drawingGroup.Children.Add(
                    new GeometryDrawing(
                    brush,
                    pen,
                    line));
            }

            return new DrawingImage(drawingGroup);
        }
        #endregion

        #region  Methods - Private

        private static List<LineGeometry> GetLineGeometries(DoorTemplate doorTemplate)
        {
            var result = new List<LineGeometry>();
            foreach (var segment in doorTemplate.ContourSegments)
            {
                // Segments with fewer than two approximated points add no lines.
                if (segment.AproximatedPoints.Count >= 2)
                {
                    var p1 = segment.AproximatedPoints[0];
                    for (int i = 1; i < segment.AproximatedPoints.Count; i++)
                    {
                        var p2 = segment.AproximatedPoints[i];
                        // Y is negated because WPF's Y axis grows downward, so the image is not
                        // flipped against the drawing.
                        result.Add(new LineGeometry(new Point(p1.X, -p1.Y), new Point(p2.X, -p2.Y)));
                        p1 = segment.AproximatedPoints[i];
                    }
                }
            }

            return result;
        }

        private static double GetScaleCoef(List<LineGeometry> lines)
        {
            var minPoint = lines[0].StartPoint;
            var maxPoint = lines[0].StartPoint;
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                var minLineX = Math.Min(line.StartPoint.X, line.EndPoint.X);
                if (minLineX < minPoint.X)
                {
                    minPoint.X = minLineX;
                }
                var maxLineX = Math.Max(line.StartPoint.X, line.EndPoint.X);
                if (maxLineX > maxPoint.X)
                {
                    maxPoint.X = maxLineX;
                }
                var minLineY = Math.Min(line.StartPoint.Y, line.EndPoint.Y);
                if (minLineY < minPoint.Y)
                {
                    minPoint.Y = minLineY;
                }
                var maxLineY = Math.Max(line.StartPoint.Y, line.EndPoint.Y);
                if (maxLineY > maxPoint.Y)
                {
                    maxPoint.Y = maxLineY;
                }
            }

            // Only the larger extent counts, which keeps the aspect ratio. For example, a template
            // 2 wide and 0.5 tall gives 100 / 2 = 50 and an image 100 by 25. Points are scaled,
            // not shifted.
            return MaxImageSize / Math.Max(maxPoint.X - minPoint.X, maxPoint.Y - minPoint.Y);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
