using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Forms;

public partial class GraphEditControl : UserControl
{
    /// <summary>
    /// Grid edits raise CollectionChanged, which rebuilds the chart from the items.
    /// </summary>
    public GraphEditControl()
    {
        InitializeComponent();
        _dataGridObjects.ShowPropertyPage = false;
        _dataGridObjects.CollectionChanged += _dataGridObjects_CollectionChanged;
    }
    #region Private fields
    private Type _itemsType;
    private IList _items;
    #endregion

    #region Public Methods
    /// <summary>
    /// Set the collection of points to graph editor
    /// </summary>
    /// <param name="list"></param>
    public void SetData(IList list)
    {
        // The item type is always GraphPoint, so every element of the list must be a GraphPoint or
        // the loop in SetGraphPoints throws.
        _itemsType = typeof(GraphPoint);
        _items = list;
        _dataGridObjects.SetData(_itemsType, _items);
        SetGraphPoints();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Rebuilds the single series from scratch on every call, using the current GraphColor and
    /// GraphStyle.
    /// </summary>
    private void SetGraphPoints()
    {
        List<double> xArr = new List<double>();
        List<double> yArr = new List<double>();

        foreach (GraphPoint o in _items)
        {
            xArr.Add(o.XValue);
            yArr.Add(o.YValue);
        }

        _graphControl.SetPoints(xArr, yArr);
    }

    private void _dataGridObjects_CollectionChanged(object sender, EventArgs e)
    {
       SetGraphPoints();
    }
    #endregion

    /// <summary>
    /// These properties hold no state of their own and only forward to the chart.
    /// </summary>
    public GraphControl.GraphType xAxisType 
    {
        get => _graphControl.xAxisType;
        set => _graphControl.xAxisType = value;
    }

    /// <summary>
    /// Get or set the number of axes on the graph in а column
    /// </summary>
    public int PointAxesCountX 
    {
        get => _graphControl.PointAxesCountX;
        set => _graphControl.PointAxesCountX = value;
    }

    /// <summary>
    /// The order of the graph. Vertical axis of coordinates.
    /// </summary>
    public int PointAxesCountY
    {
        // Forwards to the same shared count as PointAxesCountX.
        get => _graphControl.PointAxesCountY;
        set => _graphControl.PointAxesCountY = value;
    }

    /// <summary>
    /// Get or set the color of the text.
    /// </summary>

    public Color TextColor
    {
        get => _graphControl.TextColor;
        set => _graphControl.TextColor = value;
    }

    /// <summary>
    /// Get or set the color of the axes.
    /// </summary>
    public Color AxesColor
    {
        get => _graphControl.AxesColor;
        set => _graphControl.AxesColor = value;
    }

    /// <summary>
    /// Get or set the color of graph.
    /// </summary>
    public Color GraphColor
    {
        get => _graphControl.GraphColor;
        set => _graphControl.GraphColor = value;
    }

    /// <summary>
    /// Signature to the X Axis
    /// </summary>
    public string TitleXAxis
    {
        get => _graphControl.TitleXAxis;
        set => _graphControl.TitleXAxis = value;
    }

    /// <summary>
    /// Signature to the Y Axis
    /// </summary>
    public string TitleYAxis
    {
        get => _graphControl.TitleYAxis;
        set => _graphControl.TitleYAxis = value;
    }

    /// <summary>
    /// The property that defines the showing points on the graphics. This property is responsible for the drawing points.
    /// </summary>        
    public bool ShowPointsOnGraph
    {
        get => _graphControl.ShowPointsOnGraph;
        set => _graphControl.ShowPointsOnGraph = value;
    }

    /// <summary>
    /// Get or set the graphic representation style.
    /// </summary>        
    public GraphControl.GraphTypeRepresentation GraphStyle 
    { 
        get => _graphControl.GraphStyle;
        set => _graphControl.GraphStyle = value; 
    }
}
