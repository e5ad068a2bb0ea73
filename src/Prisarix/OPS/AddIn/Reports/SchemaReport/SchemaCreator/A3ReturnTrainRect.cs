/*
 * Builds a vertical return-train line at the middle of its rect. Sockets added with AddTrain and
 * the optional start socket from SetStartTrain decide, in InitRect, which small circles are
 * created. A circle goes on the bottom edge (y H) when trains exist. One goes at ReturnHeight,
 * with a left arrow child, when a start socket is set. One goes at y 0 whenever either exists.
 * LinkObjects chains them in list order on the train layer and links each to its children.
 * InitRect also pushes combined tooltip text onto _tooltipStack.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
  internal sealed class A3ReturnTrainRect : ARect
  {
    private SocketItem _startSocketItem;
    private SchemaObject _startTrainPoint;

    /// <summary>
    /// Cleared at the start of InitRect and only pushed to in the code shown.
    /// </summary>
    private readonly Stack<string> _tooltipStack = new Stack<string>();

    private readonly List<SocketItem> _sockets = new List<SocketItem>();

    public A3ReturnTrainRect(ARect rect) : base(rect)
    {
    }

    public double ReturnHeight { private get; set; }

    public void SetStartTrain(SocketItem socketItem)
    {
      this._startSocketItem = socketItem;
    }

    public void AddTrain(SocketItem socketItem)
    {
      _sockets.Add(socketItem);
    }

    /// <summary>
    /// Each object is linked back to the one before it, so the chain runs bottom circle, then start
    /// circle, then top circle, following the order InitRect added them.
    /// </summary>
    public override void LinkObjects()
    {
      SchemaObject schemaObject = null;
      for (int i = 0; i < ObjectList.Count; i++)
      {
        SchemaObject current = ObjectList[i];
        foreach (SchemaObject child in current.Children)
        {
          LinkTwoShemaObjects(current, child, Config.TrainLayer.Layer, new List<Point3d>());
        }
        if (schemaObject != null)
        {
          LinkTwoShemaObjects(current, schemaObject, Config.TrainLayer.Layer, new List<Point3d>());
        }

        schemaObject = current;
      }
    }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
      base.Draw(context, basePoint);
      foreach (SchemaObject schemaObject in ObjectList)
      {
        schemaObject.Draw(context);
        foreach (SchemaObject childObject in schemaObject.Children)
        {
          childObject.Draw(context);
        }
      }
    }

    public void InitRect()
    {
      // Only the tooltip stack is reset here; ObjectList keeps anything added earlier.
      _tooltipStack.Clear();

      string topTooltip = String.Empty;
      string bottomTooltip = String.Empty;

      double x = W / 2d;
      if (_sockets.Count != 0)
      {
        SchemaObject schemaObject5 = new SchemaObject(null, new Point3d(x, H, 0), Config.TrainLayer.Layer) { BlockName = "SS_CIRCLE_LITTLE" };
        ObjectList.Add(schemaObject5);

        StringBuilder sb = new StringBuilder();
        foreach (var item in _sockets)
        {
          // Empty tooltips are skipped and the rest joined with "\n", so "a", "" and "b" give
          // "a\nb".
          if (String.IsNullOrEmpty(item.Tooltip))
            continue;

          if(sb.Length != 0)
            sb.Append("\n");

          sb.Append(item.Tooltip);
        }

        topTooltip = sb.ToString();
        // Pushed even when empty, so the stack holds one entry per section built.
        _tooltipStack.Push(topTooltip);
        if (!String.IsNullOrEmpty(topTooltip))
        {
          bottomTooltip = topTooltip;
        }
      }
      if (this._startSocketItem != null)
      {
        this._startTrainPoint = new SchemaObject(null, new Point3d(x, ReturnHeight, 0), Config.TrainLayer.Layer);
        this._startTrainPoint.BlockName = "SS_CIRCLE_LITTLE";
        ObjectList.Add(_startTrainPoint);
        SchemaObject schemaObject6 = new SchemaObject(null, new Point3d(W + Config.W4, ReturnHeight, 0), Config.TrainLayer.Layer);
        schemaObject6.BlockName = "SS_ARROW_LEFT_RC";
        this._startTrainPoint.Children.Add(schemaObject6);
        // Pushed even when null or empty, keeping the stack count tied to the objects created.
        this._tooltipStack.Push(this._startSocketItem.Tooltip);
        // The start socket's own tooltip is appended to bottomTooltip as well as pushed onto the
        // stack.
        if (!String.IsNullOrEmpty(this._startSocketItem.Tooltip))
        {
          if (!String.IsNullOrEmpty(bottomTooltip))
          {
            bottomTooltip += "\n";
          }

          bottomTooltip += this._startSocketItem.Tooltip;
        }
      }
      // The top circle's tooltip merges both parts: trains "a" and "b" plus start "c" give
      // "a\nb\nc".
      if (this._sockets.Count != 0 || this._startSocketItem != null)
      {
        SchemaObject schemaObject7 = new SchemaObject(null, new Point3d(x, 0, 0), Config.TrainLayer.Layer);
        schemaObject7.BlockName = "SS_CIRCLE_LITTLE";
        ObjectList.Add(schemaObject7);
        this._tooltipStack.Push(bottomTooltip);
      }
    }
  }
}
