/*
 * Turns the GraphPointItem children of a GraphItem into a WPF drawing. Each point is optionally
 * log-scaled, then scaled so that the data span plus its margins fills the 1000 by 1000 drawing
 * size, and its Y is negated for screen direction. The layout properties (origin, axis ends,
 * margins, background bounds) are derived on every read from Points and the GraphItem settings and
 * are never cached, so they always reflect the current children. The constructor registers
 * background, grid, axis and graph objects, each given this container, and Draw replays them in
 * that order into one DrawingGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prisarix.Extensions;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    ///     Контейнер графиков
    /// </summary>
    public class GraphContainer
    {
        /// <summary>
        ///     Объекты для графика
        /// </summary>
        private readonly List<GraphObject> GraphObjects = new List<GraphObject>();

        /// <summary>
        ///     Шрифт надписей оси
        /// </summary>
        public Typeface Typeface { get; } = new Typeface("Times");

        /// <summary>
        ///     Размеры битмапа, в котором находится в сетка, оси и графики функции
        /// </summary>
        private Size _imageSize = new Size(1000, 1000);

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="graphItem"></param>
        public GraphContainer(GraphItem graphItem)
        {
            // Assigned before the Create calls because every layout and conversion property reads
            // GraphItem.
            GraphItem = graphItem;
            // The order of these four calls is the order Draw paints them, so later objects are
            // drawn over earlier ones: the background is painted first and the graph last.
            CreateBackGround();
            CreateGrid();
            CreateAxis();
            CreateGraph();
        }

        /// <summary>
        ///     Корневой узел, в котором хранятся характеристики графика
        /// </summary>
        public GraphItem GraphItem { get; }


        /// <summary>
        ///     Координаты начала графика
        /// </summary>
        public Point InitialPoint
        {
            get
            {
                // These begin values from GraphItem are the fallback origin, used when the
                // matching snap flag is off.
                var x = GraphItem.XBeginValue;
                var y = GraphItem.YBeginValue;
                if (GraphItem.XInZero)
                {
                    // The quotient is truncated toward zero, so the origin snaps to a whole
                    // multiple of the step. For example, MinY -37.5 with StepY 10 gives -37.5 / 10 =
                    // -3.75, truncated to -3, so y is -30. Fractional steps are used as they are.
                    y = Math.Truncate(MinY / StepY) * StepY;
                }


                // Same truncating snap as above, applied to the X origin with StepX.
                if (GraphItem.YInZero)
                {
                    x = Math.Truncate(MinX / StepX) * StepX;
                }

                return new Point(x, y);
            }
        }

        /// <summary>
        ///     Высота надписей оси x
        /// </summary>
        internal double TextXHeight
        {
            get
            {
                // The text is measured in the current UI culture at TextSizeAxis. Its height is
                // the room BackGroundSize reserves below the plot for the X label.
                var text = new FormattedText(GraphItem.NameX, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
                    Typeface,
                    TextSizeAxis, Brushes.Black);
                return text.Height;
            }
        }

        /// <summary>
        ///     Ширина надписей оси y
        /// </summary>
        internal double TextYWidth
        {
            get
            {
                // This width is reserved on both the left and the right by BackGroundSize, and on
                // the left by BackgroundStartPoint.
                var text = new FormattedText(GraphItem.NameY, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
                    Typeface,
                    TextSizeAxis, Brushes.Black);
                return text.Width;
            }
        }

        /// <summary>
        ///     Высота названия графика
        /// </summary>
        internal double TextNameHeight
        {
            get
            {
                // The cast to Studio.Tree.Item reaches the Name property. The height is reserved
                // above the plot for the title, at TextSizeName rather than the axis size.
                var text = new FormattedText(((Studio.Tree.Item)GraphItem).Name, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
                    Typeface,
                    TextSizeName, Brushes.Black);
                return text.Height;
            }
        }

        /// <summary>
        ///     Поле графика относительно оси x
        /// </summary>
        public double FieldX
        {
            get
            {
                // When every X is positive, the span is measured from the origin, so the margin
                // also covers the gap between the origin and the data. For example, InitialPoint.X
                // 0, MaxX 800 and GraphItem.FieldX 5 give a margin of 800 * 5 / 100 = 40.
                var xMin = MinX > 0 ? InitialPoint.X : MinX;
                return Math.Abs(xMin - MaxX)* GraphItem.FieldX/100;
            }
        }

        /// <summary>
        ///     Поле графика относительно оси y
        /// </summary>
        public double FieldY
        {
            get
            {
                var yMin = MinY < 0 ? InitialPoint.Y : MinY;
                // Negated because Y is flipped in drawing space, so adding this value moves a
                // point up. For example, with InitialPoint.Y 0, MaxY -800 and GraphItem.FieldY 5,
                // the result is -40.
                return -Math.Abs(yMin - MaxY)* GraphItem.FieldY/100;
            }
        }

        /// <summary>
        ///     Начальные координаты оси x
        /// </summary>
        public Point XStartPoint
        {
            get
            {
                var x = InitialPoint.X;
                // When the origin is not snapped and some data lies left of zero, the axis starts
                // at the leftmost point instead of at the origin. It is then extended left by the
                // FieldX margin.
                if (!GraphItem.YInZero && MinX < 0)
                {
                    x = MinX;
                }
                
                // The X axis is horizontal, so both of its ends sit at the origin's Y.
                return new Point(x-FieldX, InitialPoint.Y);
            }
        }

        /// <summary>
        ///     Начальные координаты оси y
        /// </summary>
        public Point YStartPoint
        {
            get
            {
                var y = InitialPoint.Y;
                // In drawing space MinY > 0 means some data lies below zero. The axis then starts
                // at the lowest point instead of at the origin.
                if (!GraphItem.XInZero && MinY > 0)
                {
                    y = MinY;
                }
                // FieldY is negative, so subtracting it moves the start point down by the margin.
                return new Point(InitialPoint.X, y-FieldY);
            }
        }

        /// <summary>
        ///     Конечные координаты оси x
        /// </summary>
        public Point XFinalPoint
        {
            get
            {
                // The axis ends at the rightmost point, or at 0 when all data lies left of zero
                // and the origin is not snapped.
                var x = MaxX;
                if (!GraphItem.YInZero && MaxX < 0)
                {
                    x = 0;
                }
                return new Point(x + FieldX, InitialPoint.Y);
            }
        }

        /// <summary>
        ///     Конечные координаты оси y
        /// </summary>
        public Point YFinalPoint
        {
            get
            {
                var y = MaxY;
                // In drawing space MaxY > 0 means all data lies below zero, so the axis stops at
                // 0.
                if (!GraphItem.XInZero && MaxY > 0)
                {
                    y = 0;
                }
                // Adding the negative FieldY extends the axis upward past its end.
                return new Point(InitialPoint.X, y+FieldY);
            }
        }

        /// <summary>
        ///     Координаты начала фона
        /// </summary>
        public Point BackgroundStartPoint
        {
            get
            {
                // Min is taken because the start and final points can fall in either order. The Y
                // label width is taken off the left, and the title height is taken off the top.
                return new Point(Math.Min(XStartPoint.X, XFinalPoint.X) - TextYWidth,
                    Math.Min(YFinalPoint.Y , YStartPoint.Y) - TextNameHeight);
            }
        }

        /// <summary>
        ///     Размер фона
        /// </summary>
        public Size BackGroundSize
        {
            get
            {
                // The Y label width is added on both sides. The title and the X label heights are
                // added to the vertical span.
                return new Size(Math.Abs(XStartPoint.X - XFinalPoint.X) + 2 * TextYWidth,
                    Math.Abs(YStartPoint.Y - YFinalPoint.Y) + TextNameHeight + TextXHeight
                    );
            }
        }

        /// <summary>
        ///     Минимальное значение X
        /// </summary>
        public double MinX
        {
            get
            {
                // Points is rebuilt from the children on every access, so each of these four
                // properties walks all points again. An empty list yields 0.
                var points = Points;
                if (points.Count == 0)
                {
                    return 0;
                }
                var min = points[0].X;
                foreach (var p in points)
                {
                    if (p.X < min)
                    {
                        min = p.X;
                    }
                }

                return min;
            }
        }

        /// <summary>
        ///     Максимальное значение X
        /// </summary>
        public double MaxX
        {
            get
            {
                var points = Points;
                if (points.Count == 0)
                {
                    return 0;
                }
                var max = points[0].X;
                foreach (var p in points)
                {
                    if (p.X > max)
                    {
                        max = p.X;
                    }
                }

                return max;
            }
        }

        /// <summary>
        ///     Минимальное значение Y
        /// </summary>
        public double MinY
        {
            get
            {
                var points = Points;
                if (points.Count == 0)
                {
                    return 0;
                }
                var min = points[0].Y;
                foreach (var p in points)
                {
                    // Points negates Y, so the largest drawing Y belongs to the lowest data value,
                    // and that is what this loop keeps. For example, drawing Ys of -200 and -800
                    // give -200, which is the bottom of the plot.
                    if (p.Y > min)
                    {
                        min = p.Y;
                    }
                }

                return min;
            }
        }

        /// <summary>
        ///     Максимальное значение Y
        /// </summary>
        public double MaxY
        {
            get
            {
                var points = Points;
                if (points.Count == 0)
                {
                    return 0;
                }
                var max = points[0].Y;
                foreach (var p in points)
                {
                    // The smallest, most negative drawing Y is kept here, which is the highest
                    // data value and the top of the plot.
                    if (p.Y < max)
                    {
                        max = p.Y;
                    }
                }

                return max;
            }
        }

        /// <summary>
        ///     Размер в пикселах шага X
        /// </summary>
        public double StepX
        {
            // The X step in drawing units, which InitialPoint uses to snap the origin.
            get { return ConvertX(GraphItem.StepX); }
        }

        /// <summary>
        ///     Размер в пикселах шага Y
        /// </summary>
        public double StepY
        {
            get { return ConvertY(GraphItem.StepY); }
        }

        /// <summary>
        ///     Меняет масштаб координат
        /// </summary>
        public double LogCoefX
        {
            get
            {
                double coef = 1;
                if (GraphItem.ScaleTypeX == ScaleTypes.Logarithmic)
                {
                    // The search starts from GraphItem.MaxX and keeps the smallest X that is
                    // strictly positive, because zero and negative values have no logarithm.
                    var minX = GraphItem.MaxX;
                    foreach (var p in GraphItem.GetChildren<GraphPointItem>())
                    {
                        if ((p.X < minX) && (p.X > 0))
                        {
                            minX = p.X;
                        }
                    }
                    // This branch is taken when GraphItem.MaxX itself is negative, because no
                    // positive X can then be smaller than the starting value.
                    if (minX < 0)
                    {
                        return -1;
                    }
                    // The smallest positive X is scaled to 10, so its log is 1. For example, a
                    // smallest X of 0.02 gives a coefficient of 500, and 0.02 * 500 = 10.
                    coef = 10/minX;
                }
                return coef;
            }
        }

        /// <summary>
        ///     Меняет масштаб координат
        /// </summary>
        public double LogCoefY
        {
            get
            {
                double coef = 1;
                if (GraphItem.ScaleTypeY == ScaleTypes.Logarithmic)
                {
                    var minY = GraphItem.MaxY;
                    foreach (var p in GraphItem.GetChildren<GraphPointItem>())
                    {
                        if ((p.Y < minY) && (p.Y > 0))
                        {
                            minY = p.Y;
                        }
                    }
                    if (minY < 0)
                    {
                        return -1;
                    }
                    coef = 10/minY;

                }
                return coef;
            }
        }

        /// <summary>
        ///     Конвертирует данные x по масштабу в данные для отрисовки
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double ConvertX(double x)
        {
            // The data span, including its margins, maps to the 1000-unit drawing width. For
            // example, an ImageWidth of 48 turns 12 into 12 * 1000 / 48 = 250.
            return x*_imageSize.Width/ImageWidth;
        }

        /// <summary>
        ///     Конвертирует данные x для отрисовки в данные по масштабу
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double UnConvertX(double x)
        {
            // Zero returns directly, so it is never rounded or exponentiated.
            if (x.EqualsWithEpsilon(0))
            {
                return 0;
            }
            if (GraphItem.ScaleTypeX == ScaleTypes.Linear)
            {
                // The rounding precision comes from the text of the step, counted from the comma.
                // For example, "0,25" gives ",25", which has length 3, so the result is rounded to
                // 3 decimals. A step with no comma rounds to a whole number.
                var stepDigits = DoubleParser.ToString(GraphItem.StepX, null);
                var index = stepDigits.IndexOf(',');
                var mantissa = index == -1 ? string.Empty : stepDigits.Substring(index);
                return Math.Round(x*ImageWidth/_imageSize.Width, mantissa.Length);
            }
            // This reverses the log mapping in Points. For example, with a coefficient of 500, a
            // scaled value of 1 gives 10^1 / 500 = 0.02.
            return Math.Pow(10, x*ImageWidth/_imageSize.Width)/LogCoefX;
        }

        /// <summary>
        ///     Конвертирует данные y по масштабу в данные для отрисовки
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public double ConvertY(double y)
        {
            return y*_imageSize.Height/ImageHeight;
        }

        /// <summary>
        ///     Конвертирует данные y для отрисовки в данные по масштабу
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public double UnConvertY(double y)
        {
            if (y.EqualsWithEpsilon(0))
            {
                return 0;
            }
            if (GraphItem.ScaleTypeY == ScaleTypes.Linear)
            {
                var stepDigits = DoubleParser.ToString(GraphItem.StepY, null);
                var index = stepDigits.IndexOf(',');
                var mantissa = index == -1 ? string.Empty : stepDigits.Substring(index);
                return Math.Round(y*ImageHeight/_imageSize.Height, mantissa.Length);
            }
            return Math.Pow(10, y*ImageHeight/_imageSize.Height)/LogCoefY;
        }

        /// <summary>
        ///     Список точек для отрисовки графика
        /// </summary>
        public List<Point> Points
        {
            get
            {
                var points = new List<Point>();
                // Both coefficients are read once before the loop, because each read walks all the
                // children again.
                var lnCoefX = LogCoefX;
                var lnCoefY = LogCoefY;
                foreach (var g in GraphItem.GetChildren<GraphPointItem>())
                {
                    var p = new Point(g.X, g.Y);
                    if (GraphItem.ScaleTypeX == ScaleTypes.Logarithmic)
                    {
                        // On a logarithmic axis, points with a negative coordinate are skipped and
                        // never reach the drawing.
                        if (p.X < 0)
                        {
                            continue;
                        }
                        // Zero maps to 0 instead of taking log10(0). Any other value becomes the
                        // log of X times the coefficient.
                        p.X = p.X.EqualsWithEpsilon(0) ? 0 : Math.Log10(Math.Abs(p.X*lnCoefX));
                    }
                    if (GraphItem.ScaleTypeY == ScaleTypes.Logarithmic)
                    {
                        if (p.Y < 0)
                        {
                            continue;
                        }
                        p.Y = p.Y.EqualsWithEpsilon(0) ? 0 : Math.Log10(Math.Abs(p.Y*lnCoefY));
                    }
                    p.X = ConvertX(p.X);
                    p.Y = ConvertY(p.Y);
                    // WPF drawing Y grows downward, so Y is negated to put larger values higher on
                    // the plot.
                    p.Y = -p.Y;
                    // Only a point equal to the one just added is dropped. Equal points that are
                    // not adjacent are both kept.
                    if ((points.Count == 0) || (points[points.Count - 1] != p))
                    {
                        points.Add(p);
                    }
                }
                return points;
            }
        }

        /// <summary>
        ///     Высота объектов для отрисовки в битмапах графика
        /// </summary>
        private double ImageHeight
        {
            get
            {
                double height;
                if (GraphItem.ScaleTypeY == ScaleTypes.Linear)
                {
                    var points = GraphItem.GetChildren<GraphPointItem>();
                    // Min starts from GraphItem.MaxY and max starts from GraphItem.MinY. When the
                    // X axis is logarithmic, only points with a positive X count, matching the
                    // points Points keeps.
                    var min = GraphItem.MaxY;
                    foreach (var p in points)
                    {
                        if (p.Y < min)
                        {
                            if ((GraphItem.ScaleTypeX == ScaleTypes.Linear) || (p.X > 0))
                            {
                                min = p.Y;
                            }
                        }
                    }
                    var max = GraphItem.MinY;
                    foreach (var p in points)
                    {
                        if (p.Y > max)
                        {
                            if ((GraphItem.ScaleTypeX == ScaleTypes.Linear) || (p.X > 0))
                            {
                                max = p.Y;
                            }
                        }
                    }
                    height = max - min;
                }
                else
                {
                    var points = GraphItem.GetChildren<GraphPointItem>();
                    var min = GraphItem.MaxY;
                    foreach (var p in points)
                    {
                        if ((p.Y > 0) && (p.Y < min))
                        {
                            if ((GraphItem.ScaleTypeX == ScaleTypes.Linear) || (p.X > 0))
                            {
                                min = p.Y;
                            }
                        }
                    }
                    var max = GraphItem.MinY;
                    foreach (var p in points)
                    {
                        if (p.Y > max)
                        {
                            if ((GraphItem.ScaleTypeX == ScaleTypes.Linear) || (p.X > 0))
                            {
                                max = p.Y;
                            }
                        }
                    }
                    height = max - min;
                }
                // The range is widened by FieldY percent on each side. For example, a range of 40
                // with FieldY 10 becomes 40 * 1.2 = 48.
                height *= 1 + (GraphItem.FieldY / 100) * 2;
                if (GraphItem.ScaleTypeY == ScaleTypes.Linear)
                {
                    // A zero range falls back to 1, so ConvertY never divides by zero.
                    return !height.EqualsWithEpsilon(0) ? Math.Abs(height) : 1;
                }
                // The logarithmic height is measured as the log of the widened range times
                // LogCoefY, in the same units Points produces.
                return !height.EqualsWithEpsilon(0) ? Math.Log10(Math.Abs(height*LogCoefY)) : 1;
            }
        }

        /// <summary>
        ///     Ширина объектов для отрисовки в битмапах графика
        /// </summary>
        private double ImageWidth
        {
            get
            {
                double width;
                if (GraphItem.ScaleTypeX == ScaleTypes.Linear)
                {
                    var points = GraphItem.GetChildren<GraphPointItem>();
                    var min = GraphItem.MaxX;
                    foreach (var p in points)
                    {
                        if (p.X < min)
                        {
                            if ((GraphItem.ScaleTypeY == ScaleTypes.Linear) || (p.Y > 0))
                            {
                                min = p.X;
                            }
                        }
                    }
                    var max = GraphItem.MinX;
                    foreach (var p in points)
                    {
                        if (p.X > max)
                        {
                            if ((GraphItem.ScaleTypeY == ScaleTypes.Linear) || (p.Y > 0))
                            {
                                max = p.X;
                            }
                        }
                    }
                    width = max - min;
                }
                else
                {
                    var points = GraphItem.GetChildren<GraphPointItem>();
                    var min = GraphItem.MaxX;
                    foreach (var p in points)
                    {
                        if ((p.X > 0) && (p.X < min))
                        {
                            if ((GraphItem.ScaleTypeY == ScaleTypes.Linear) || (p.Y > 0))
                            {
                                min = p.X;
                            }
                        }
                    }
                    var max = GraphItem.MinX;
                    foreach (var p in points)
                    {
                        if (p.X > max)
                        {
                            if ((GraphItem.ScaleTypeY == ScaleTypes.Linear) || (p.Y > 0))
                            {
                                max = p.X;
                            }
                        }
                    }
                    width = max - min;
                }
                // The range is widened by FieldX percent on each side, in the same way as
                // ImageHeight.
                width *= 1 + ((GraphItem.FieldX) / 100) * 2;
                if (GraphItem.ScaleTypeX == ScaleTypes.Linear)
                {
                    return !width.EqualsWithEpsilon(0) ? Math.Abs(width) : 1;
                }
                // The log branch falls back to 1 only when the width is zero or below. This
                // differs from the epsilon test used in the linear branch.
                return  (width > 0) ? Math.Log10(Math.Abs(width*LogCoefX)) : 1;

            }
        }

        /// <summary>
        ///     Размер шрифта осей
        /// </summary>
        public double TextSizeAxis
        {
            get { return GraphItem.TextSizeAxis; }
        }

        /// <summary>
        ///     Размер шрифта надписей
        /// </summary>
        public double TextSizeName
        {
            get { return GraphItem.TextSizeName; }
        }

        /// <summary>
        ///     Создает граффик
        /// </summary>
        public void CreateGraph()
        {
            // Each drawing object receives this container, so it reads the layout whenever it is
            // drawn.
            var graph = new Graph(this);
            GraphObjects.Add(graph);
        }

        /// <summary>
        ///     Создает оси
        /// </summary>
        public void CreateAxis()
        {
            var axis = new GraphAxis(this);
            GraphObjects.Add(axis);
        }

        /// <summary>
        ///     Создает сетку
        /// </summary>
        public void CreateGrid()
        {
            var grid = new Grid(this);
            GraphObjects.Add(grid);
        }

        /// <summary>
        ///     Создает фон
        /// </summary>
        public void CreateBackGround()
        {
            var background = new GraphBackGround(this);
            GraphObjects.Add(background);
        }

        /// <summary>
        ///     Вывод графика
        /// </summary>
        /// <returns></returns>
        public Image Draw()
        {
            var drawingGroup = new DrawingGroup();
            // With fewer than two points, the DrawingGroup stays empty and the returned Image
            // shows nothing.
            if (Points.Count > 1)
            {
                using (var dc = drawingGroup.Open())
                {
                    foreach (var g in GraphObjects)
                    {
                        // The objects are replayed in their registration order, so later ones
                        // paint over earlier ones.
                        g.Draw(dc);
                    }
                }
            }
            var image = new Image
            {
                Source = new DrawingImage(drawingGroup)
            };
            return image;
        }
    }
}
