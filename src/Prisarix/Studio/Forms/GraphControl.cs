/*
 * Plots one or more X/Y point sets as lines or curves over a pair of arrowed axes, with optional
 * dot markers and faint dashed projections to both axes. Callers pass point lists through
 * SetPoints or SetGraphList, which turn each set into an X-sorted float array in
 * _listGraphPointSet. Each OnPaint first recomputes the scale from the largest transformed X and
 * the largest Y, then draws the axes. Only when both maxima are positive does it draw the sets and
 * then the axes again. Data values become pixels through GetCurrentValueX, which compresses larger
 * X values for the logarithmic axis types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;
using Exception = System.Exception;
using Math = System.Math;

namespace Prisarix.Studio.Forms;

public class GraphControl : UserControl
{
    #region Private fields

    /// <summary>
    /// X transform read by GetCurrentValueX; changing it through xAxisType repaints the control.
    /// </summary>
    private GraphType _xAxisType = GraphType.Normal;
    /// <summary>
    /// Largest transformed X and largest Y found by CalculateGraphScope, used as divisors when
    /// mapping points to pixels; the starting 10,10 is zeroed by SetGraphList and replaced on every
    /// paint.
    /// </summary>
    private PointF _graphicScale = new PointF(10, 10);
    /// <summary>
    /// Pixel position of the data origin, the bottom-left corner inside the padding, recomputed on
    /// each paint.
    /// </summary>
    private PointF _homePoint = new PointF();

    /// <summary>
    /// Margins in pixels: 30 left, 10 top, 20 right, 30 bottom, leaving room for the origin label
    /// and the axis titles.
    /// </summary>
    private readonly Padding _padding = new Padding(30, 10, 20, 30);

    /// <summary>
    /// Converted, X-sorted sets that OnPaint draws; SetGraphList replaces the whole list.
    /// </summary>
    private readonly List<FloatGraphPointSet> _listGraphPointSet = new List<FloatGraphPointSet>();

    #endregion

    #region Public Fields

    /// <summary>
    /// The number of axes on the graph on the x-axis
    /// </summary>
    public int PointAxesCountX { get; set; } = 10;

    /// <summary>
    /// Point scale on the X-axis
    /// </summary>
    public int PointSize { get; set; } = 5;

    /// <summary>
    /// Signature to the X Axis
    /// </summary>
    public string TitleXAxis { get; set; } = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПодписьКОсиX);

    /// <summary>
    /// Signature to the Y Axis
    /// </summary>
    public string TitleYAxis { get; set; } = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПодписьКОсиY);

    /// <summary>
    /// The property that defines the showing points on the graphics. This property is responsible for the drawing points.
    /// </summary>        
    public bool ShowPointsOnGraph { get; set; } = true;

    /// <summary>
    /// The property that defines the show projection lines. This property is responsible for drawing projections of graphs on the axes.
    /// </summary>
    public bool ShowProjectionXAxes { get; set; } = true;
    /// <summary>
    /// Separate switch for the horizontal dashes to the Y axis; ShowProjectionXAxes controls only
    /// the vertical dashes down to the X axis.
    /// </summary>
    public bool ShowProjectionYAxes { get; set; } = true;

    #endregion

    /// <summary>
    /// Initialize the class constructor.
    /// </summary>
    public GraphControl()
    {
        // GraphStyle Line is also the fallback for any set whose own type is None.
        GraphStyle = GraphTypeRepresentation.Line;
        TextColor = Color.Blue;
        AxesColor = Color.Red;
        GraphColor = Color.Green;
        BackColor = Color.Yellow;
    }

    /// <summary>
    /// Defines the scales of the axes.
    /// </summary>
    public GraphType xAxisType 
    {
        get => _xAxisType;
        set
        {
            _xAxisType = value;
            // Only this appearance property repaints at once, because the X transform moves every
            // plotted point.
            Invalidate();
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        // Double buffering lets the several drawing passes of OnPaint reach the screen as one
        // finished image.
        DoubleBuffered = true;
        base.OnLoad(e);
    }

    /// <summary>
    /// The order of the graph. Vertical axis of coordinates.
    /// </summary>
    public int PointAxesCountY
    {
        // Reads and writes the same value as PointAxesCountX, so setting either one changes both.
        get => PointAxesCountX;
        set => PointAxesCountX = value;
    }

    /// <summary>
    /// Set the points to the graph.
    /// </summary>
    /// <param name="xArr">X-axis points.</param>
    /// <param name="yArr">Y axis points.</param>
    public void SetPoints(List<double> xArr, List<double> yArr)
    {
        // Wraps the lists as a single set in the current GraphColor and GraphStyle, replacing
        // every set shown before.
        var graphPointSet = new GraphPointSet(xArr, yArr, GraphColor, GraphStyle);
        var graphList = new List<GraphPointSet> { graphPointSet };
        SetGraphList(graphList);
    }

    /// <summary>
    /// Set the points to the graph.
    /// </summary>
    /// <param name="listGraphPointSet">graph list.</param>
    public void SetGraphList(List<GraphPointSet> listGraphPointSet)
    {
        // Old sets and scale are cleared even when the new list is null.
        _listGraphPointSet.Clear();
        _graphicScale.X = 0;
        _graphicScale.Y = 0;
        if (listGraphPointSet == null)
        {
            // A null list returns before Invalidate, so the previous drawing stays until the next
            // repaint.
            return;
        }

        foreach (var listPoint in listGraphPointSet)
        {
            // A mismatched set throws here after earlier sets were already added, and no
            // Invalidate follows.
            _listGraphPointSet.Add(GetInnerGraphPointSet(listPoint));
        }
        Invalidate();
    }

    /// <summary>
    /// Get the graph in float format.
    /// </summary>
    /// <param name="graph">graph</param>
    /// <returns></returns>
    private FloatGraphPointSet GetInnerGraphPointSet(GraphPointSet graph)
    {
        var innerGraphPointSet = new FloatGraphPointSet();
        // Counts must match because points are built by pairing index i of each list.
        if (graph.xList.Count != graph.yList.Count)
            throw new Exception(LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.РазмерыЗаданныхМассивовНеСовпадают_));

        var points = new List<PointF>();
        for (var i = 0; i < graph.xList.Count; i++)
        {
            // Doubles are narrowed to float for GDI+ drawing.
            points.Add(new PointF((float)graph.xList[i], (float)graph.yList[i]));
        }

        // Sorting by X makes lines and curves run left to right rather than in input order.
        CollectionUtills.InsertionSort(points, PointComparer);
        innerGraphPointSet.pointArr = points.ToArray();
        innerGraphPointSet.GraphColor = graph.GraphColor;
        // A None type is not copied, which leaves the inner set unset so DrawGraph falls back to
        // the control-wide GraphStyle.
        if (graph.GraphType != GraphTypeRepresentation.None)
        {
            innerGraphPointSet.GraphType = graph.GraphType;
        }

        return innerGraphPointSet;
    }

    /// <summary>
    /// Get or set the color of the text.
    /// </summary>        
    public Color TextColor { get; set; }

    /// <summary>
    /// Get or set the color of the axes.
    /// </summary>
    public Color AxesColor { get; set; }

    /// <summary>
    /// Get or set the color of graph.
    /// </summary>
    public Color GraphColor { get; set; }

    /// <summary>
    /// Get or set the graphic representation style.
    /// </summary>        
    public GraphTypeRepresentation GraphStyle { get; set; }

    #region Drawing

    /// <summary>
    /// Draws both axes from the bottom-left padding corner, an O at the origin, arrowheads and the
    /// titles: X centred on the control width, Y written vertically at x 10 and centred on the
    /// height.
    /// </summary>
    private void DrawAxes(Graphics g) //рисуем оси
    {
        var rect = new RectangleF(0, 0, Width, Height);
        Brush textBrush = new SolidBrush(TextColor);
        var yAxes = new PointF(rect.Left + _padding.Left, rect.Bottom - _padding.Bottom);
        // A private copy of the control font, disposed at the end together with the brush and the
        // pen.
        var font = new Font(Font.FontFamily, Font.Size);
        g.DrawString("O", font, textBrush, yAxes.X - 10, yAxes.Y + 6);
        var xAxes = new PointF(rect.Right - _padding.Right, yAxes.Y);
        var yTop = new PointF(yAxes.X, _padding.Top);
        var pen = new Pen(AxesColor);

        g.DrawLine(pen, yAxes, xAxes);
        g.DrawLine(pen, yAxes, yTop);
        DrawArrows(g, pen, xAxes, yTop);

        var middle = rect.Right / 2;
        var point = new PointF();

        point.X = middle - g.MeasureString(TitleXAxis, Font).Width / 2;
        g.DrawString(TitleXAxis, font, textBrush, point.X, yAxes.Y + 15);

        var format = new StringFormat();
        format.FormatFlags = StringFormatFlags.DirectionVertical;

        var height = rect.Height / 2;
        point.Y = height - g.MeasureString(TitleYAxis, Font).Height / 2;
        g.DrawString(TitleYAxis, font, textBrush, _padding.Left - 20, point.Y, format);

        font.Dispose();
        textBrush.Dispose();
        pen.Dispose();
    }

    /// <summary>
    /// Each arrowhead is two 5-pixel diagonal strokes back from the tip, leftward at the X-axis end
    /// and downward at the Y-axis top.
    /// </summary>
    private void DrawArrows(Graphics g, Pen pen, PointF xAxes, PointF yAxes) //Рисуем стрелочки
    {
        const float arrowScale = 5;
        g.DrawLine(
            pen,
            xAxes.X,
            xAxes.Y,
            xAxes.X - arrowScale,
            xAxes.Y + arrowScale);

        g.DrawLine(
            pen,
            xAxes.X,
            xAxes.Y,
            xAxes.X - arrowScale,
            xAxes.Y - arrowScale);

        g.DrawLine(
            pen,
            yAxes.X,
            yAxes.Y,
            yAxes.X + arrowScale,
            yAxes.Y + arrowScale);

        g.DrawLine(
            pen,
            yAxes.X,
            yAxes.Y,
            yAxes.X - arrowScale,
            yAxes.Y + arrowScale);
    }

    /// <summary>
    /// For each set, maps the points to pixels, draws optional markers and projection lines, then
    /// joins the points when there are at least two.
    /// </summary>
    private void DrawGraph(Graphics g) //рисуем все графики
    {
        if (_listGraphPointSet.Count == 0)
        {
            return;
        }

        foreach (var graphPointSet in _listGraphPointSet)
        {
            var pen = new Pen(graphPointSet.GraphColor);
            var controlPoints = new PointF[graphPointSet.pointArr.Length];

            for (var i = 0; i < graphPointSet.pointArr.Length; i++)
            {
                controlPoints[i] = GetPointLocationOnControl(graphPointSet.pointArr[i]);
            }

            if (ShowPointsOnGraph)
            {
                DrawPoints(g, controlPoints, pen.Color);
            }

            DrawProjectionLines(g, pen, controlPoints);

            // A single point gets only its marker and projections, since GDI+ line and curve
            // drawing need at least two points.
            if (graphPointSet.pointArr.Length <= 1)
            {
                continue;
            }

            var graphTypeRepresentations = graphPointSet.GraphType;
            // Antialiasing covers only the line or curve; the previous mode is restored
            // afterwards, so axes and markers keep the original mode.
            var prevSmoothMode = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (graphTypeRepresentations == GraphTypeRepresentation.None)
            {
                graphTypeRepresentations =
                    GraphStyle;  // Если пользователь не установил тип графика то ставим глобальный тип 
            }

            if (graphTypeRepresentations == GraphTypeRepresentation.Curve)
            {
                // Passes a cardinal spline through the sorted points.
                g.DrawCurve(pen, controlPoints);
            }

            else if (graphTypeRepresentations == GraphTypeRepresentation.Line)
            {
                g.DrawLines(pen, controlPoints);
            }
            else if (graphTypeRepresentations == GraphTypeRepresentation.None)
            {
                // Reached only when GraphStyle is also None; the set then gets straight segments,
                // the same as Line.
                g.DrawLines(pen, controlPoints);
            }

            g.SmoothingMode = prevSmoothMode;

            pen.Dispose();
        }
    }

    private void DrawProjectionLines(Graphics g, Pen p, PointF[] pointArr)
    {
        // Uses the set colour at alpha 50 of 255, so the dashes stay faint.
        var brush = new SolidBrush(Color.FromArgb(50, p.Color));
        var penLine = new Pen(brush);
        // Dashes of 2 units then gaps of 4, scaled by the 1-pixel pen width.
        penLine.DashPattern = new float[] { 2, 4 };

        for (var i = 0; i < pointArr.Length; i++)
        {
            if (ShowProjectionXAxes)
            {
                // Vertical dash from the point down to the X axis at the origin's Y.
                g.DrawLine(penLine, pointArr[i].X, pointArr[i].Y, pointArr[i].X, _homePoint.Y);
            }

            if (ShowProjectionYAxes)
            {
                // Horizontal dash from the point left to the Y axis at the origin's X.
                g.DrawLine(penLine, pointArr[i].X, pointArr[i].Y, _homePoint.X, pointArr[i].Y);
            }
        }

        brush.Dispose();
        penLine.Dispose();
    }

    private void DrawPoints(Graphics g, PointF[] pointArr, Color color) //Рисуем точки
    {
        // Half the marker size centres each circle on its point; for PointSize 5 the box starts
        // 2.5 pixels up and left.
        var shift = PointSize / 2f;
        Brush brush = new SolidBrush(color);
        for (var i = 0; i < pointArr.Length; i++)
        {
            g.FillEllipse(brush, pointArr[i].X - shift, pointArr[i].Y - shift, PointSize, PointSize);
        }
        brush.Dispose();
    }

    /// <summary>
    /// X is transformed, divided by the largest transformed X and stretched over the plot width; Y
    /// is divided by the largest Y and measured upward from the X axis.
    /// </summary>
    private PointF GetPointLocationOnControl(PointF point)
    {
        PointF pointF = new();
        var currentX = (float)GetCurrentValueX(point.X);
        if (float.IsNegativeInfinity(currentX) || float.IsPositiveInfinity(currentX) || float.IsNaN(currentX))
        {
            // An infinite or NaN transformed X is placed at the origin corner.
            return new PointF(_padding.Left, Size.Height - _padding.Bottom);
        }

        // The extra 10 pixels keep the maximum short of the arrow tips: with Width 207 the plot
        // width is 207-30-20-10 = 147, so the largest X lands at 177 while the axis ends at 187.
        var width = Width - _padding.Left - _padding.Right - 10;
        var height = Height - _padding.Top - _padding.Bottom - 10;
        pointF.X = _homePoint.X + (currentX / _graphicScale.X) * width;
        // Y is not transformed; with Height 341 the plot height is 291 and the origin is at 311,
        // so the largest Y lands at 20 and negative Y falls below the X axis.
        pointF.Y = _homePoint.Y - (point.Y / _graphicScale.Y) * height;
        return pointF;
    }

    #endregion

    #region Calculate

    /// <summary>
    /// Scans every point for the largest transformed X and the largest raw Y, then puts the origin
    /// at the bottom-left inside the padding.
    /// </summary>
    private void CalculateGraphScope()
    {
        // Maxima start at 0, so negative values never raise them; if no point has a positive X or
        // Y, the scale stays 0 and OnPaint draws only the axes.
        double maxValueOnAxisX = 0;
        double maxValueOnAxisY = 0;
        double modifiedX = 0;

        if (_listGraphPointSet.Count != 0)
        {
            foreach (var graphPointSet in _listGraphPointSet)
            {
                for (var i = 0; i < graphPointSet.pointArr.Length; i++)
                {
                    // A NaN result fails the comparison below and is ignored.
                    modifiedX = GetCurrentValueX(graphPointSet.pointArr[i].X);

                    if (maxValueOnAxisX < modifiedX)
                    {
                        maxValueOnAxisX = modifiedX;
                    }

                    if (maxValueOnAxisY < graphPointSet.pointArr[i].Y)
                    {
                        maxValueOnAxisY = graphPointSet.pointArr[i].Y;
                    }
                }
            }
        }

        _graphicScale.X = (float)maxValueOnAxisX;
        _graphicScale.Y = (float)maxValueOnAxisY;
        _homePoint.X = _padding.Left;
        _homePoint.Y = Height - _padding.Bottom;
    }

    #endregion

    protected override void OnPaint(PaintEventArgs pe)
    {
        // Scale and origin are recomputed on every paint, so resizes and new data take effect
        // here.
        CalculateGraphScope();
        DrawAxes(pe.Graphics);

        // Skipping when either maximum is not positive also avoids dividing by zero in
        // GetPointLocationOnControl.
        if (_graphicScale.X <= 0 || _graphicScale.Y <= 0)
        {
            return;
        }

        DrawGraph(pe.Graphics);
        // Axes are drawn again so they lie above the lines and dashes that cross them.
        DrawAxes(pe.Graphics);
    }

    /// <summary>
    /// Transforms an X value for the chosen axis type; the log types leave small values linear and
    /// compress only larger ones.
    /// </summary>
    private double GetCurrentValueX(double value)
    {
        double result = 0;

        switch (_xAxisType)
        {
            case GraphType.Normal:
                result = value;
                break;

            case GraphType.Lg:
                // Values up to 1 are unchanged and larger ones become 1 + log10, so 10 maps to 2
                // and 100 to 3, meeting the unchanged range at 1.
                if (value <= 1)
                    return result = value;

                result = 1 + Math.Log10(value);
                break;

            case GraphType.Ln:
                // Values up to e are unchanged, and above e the result is e - 1 + ln, so e squared
                // becomes e + 1, joining the unchanged range at e.
                if (value <= Math.E)
                    return value;

                result = Math.E - 1 + Math.Log(value);
                break;
        }

        return result;
    }

    #region Public Types

    public enum GraphType
    {
        Normal,
        Lg, 
        Ln
    }
    /// <summary>
    /// None means the set defers to the control-wide GraphStyle.
    /// </summary>
    public enum GraphTypeRepresentation
    {
        None,
        Line,
        Curve
    }

    /// <summary>
    /// Input form of one series: parallel X and Y lists, a colour and an optional drawing style.
    /// </summary>
    public class GraphPointSet
    {
        public List<double> xList { get; } = new List<double>();

        public List<double> yList { get; } = new List<double>();
        public Color GraphColor = Color.Black;

        private GraphTypeRepresentation _graphType;
        private bool _isTypeSetUp = false;

        public GraphTypeRepresentation GraphType
        {
            // Reports None until GraphType is assigned, so DrawGraph can treat the style as unset.
            get => _isTypeSetUp ? _graphType : GraphTypeRepresentation.None;
            set
            {
                _isTypeSetUp = true;
                _graphType = value;
            }
        }

        public GraphPointSet() {}
        public GraphPointSet(List<double> xList, List<double> yList, Color color, GraphTypeRepresentation graphType)
        {
            // Keeps the caller's list objects, so AddPoint on this set also adds to them.
            this.xList = xList;
            this.yList = yList;
            this.GraphColor = color;
            this.GraphType = graphType;
        }

        /// <summary>
        /// Appends to both lists together so their counts stay equal, as GetInnerGraphPointSet
        /// requires.
        /// </summary>
        public void AddPoint(double x, double y)
        {
            xList.Add(x);
            yList.Add(y);
        }
    }

    #endregion


    #region Private Types
    /// <summary>
    /// Drawing form of a series: X-sorted float points with colour and style, built by
    /// GetInnerGraphPointSet.
    /// </summary>
    private  class FloatGraphPointSet
    {
        public PointF[] pointArr;
        public Color GraphColor = Color.Black;
        private GraphTypeRepresentation _graphType;
        private bool _isTypeSetUp = false;

        public GraphTypeRepresentation GraphType
        {
            get => _isTypeSetUp ? _graphType : GraphTypeRepresentation.None;
            set
            {
                _isTypeSetUp = true;
                _graphType = value;
            }
        }
    }
    #endregion
    /// <summary>
    /// Orders points by ascending X and ignores Y, so points with the same X compare equal.
    /// </summary>
    private int PointComparer(PointF p1, PointF p2)
    {
        if (p1.X > p2.X)
            return 1;
        if (p1.X < p2.X)
            return -1;
        return 0;
    }
}
