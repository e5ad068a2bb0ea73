/*
 * Builds a socket column for one row. The ShellConnector circle at (W/2, H - H3) is the point
 * A3Rect joins its device to. A socket connection adds a circle at the train height with a right
 * arrow child, and optional top and bottom arrows and a crossing can be added. LinkObjects joins
 * consecutive entries of ObjectList and each entry's children, so the order of the add calls
 * decides the trace chain. Objects use the slot socket's layer, or the train layer when no socket
 * is given.
 */
using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Studio;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
  internal class A4Rect : ARect
  {
    private readonly IOpsSlotSocket _slotSocket;

    private readonly List<OpsSchemaArrow> _topArrows = new List<OpsSchemaArrow>();
    private readonly List<OpsSchemaArrow> _bottomArrows = new List<OpsSchemaArrow>();

    public A4Rect(ARect rect, IOpsSlotSocket slotSocket) : base(rect)
    {
      _slotSocket = slotSocket;
    }

    private OpsSchemaLayerSettings SocketLayer
    {
      get
      {
        if (_slotSocket != null)
        {
          return GetSlotSocketLayer(_slotSocket);
        }
        return Config.TrainLayer;
      }
    }

    /// <summary>
    /// When the train height is at least H3, the socket connection is added before a large
    /// SS_CIRCLE connector. Otherwise a little circle connector comes first and the socket
    /// connection after, which reverses the chain order in LinkObjects.
    /// </summary>
    public void MakeStartTrainRow()
    {
      double trainHeight = this.GetTrainHeight();
      double num = W / 2d;
      if (trainHeight >= Config.H3)
      {
        AddSocketConnection();
        ShellConnector = new SchemaObject(null, new Point3d(num, H - Config.H3, 0.0), SocketLayer.Layer);
        ShellConnector.BlockName = "SS_CIRCLE";
        ObjectList.Add(ShellConnector);
        return;
      }
      ShellConnector = new SchemaObject(null, new Point3d(num, H - Config.H3, 0.0), SocketLayer.Layer);
      ShellConnector.BlockName = "SS_CIRCLE_LITTLE";
      ObjectList.Add(ShellConnector);
      AddSocketConnection();
    }

    /// <summary>
    /// Placed at the top edge (y 0) pointing DOWN, on the train layer rather than the socket layer,
    /// and recorded for ShowArrows.
    /// </summary>
    public void AddUpArrow()
    {
      double x = W / 2d;
      OpsSchemaArrow schemaObject = new OpsSchemaArrow(AllignSides.TOP, ArrowDirection.DOWN, new Point3d(x, 0, 0), Config.TrainLayer.Layer);
      ObjectList.Add(schemaObject);
      this._topArrows.Add(schemaObject);
    }

    public void AddSocketConnection()
    {
      double x = W / 2d;
      double trainHeight = this.GetTrainHeight();
      SchemaObject schemaObject = new SchemaObject(null, new Point3d(x, trainHeight, 0), SocketLayer.Layer);
      schemaObject.BlockName = "SS_CIRCLE_LITTLE";
      ObjectList.Add(schemaObject);
      // The right arrow at the edge W is a child of the circle, so it is linked to it but not
      // added to ObjectList.
      SchemaObject schemaObject2 = new SchemaObject(null, new Point3d(W, trainHeight, 0), SocketLayer.Layer);
      schemaObject2.BlockName = "SS_ARROW_RIGHT_RC";
      schemaObject.Children.Add(schemaObject2);
    }

    public void AddDownArrow()
    {
      double x = W / 2d;
      // Bottom-edge arrow at y H, recorded for ShowArrows.
      OpsSchemaArrow schemaObject = new OpsSchemaArrow(AllignSides.BOTTOM, ArrowDirection.DOWN, new Point3d(x, H, 0), SocketLayer.Layer);
      ObjectList.Add(schemaObject);
      this._bottomArrows.Add(schemaObject);
    }

    /// <summary>
    /// The crossing is inserted before the last object, so [connector, circle, down arrow] becomes
    /// [connector, circle, crossing, down arrow]. On an empty ObjectList the crossing is kept only
    /// in Crossing, where it is never drawn or linked.
    /// </summary>
    public void AddCrossing()
    {
      double x = W / 2d;
      Crossing = new SchemaObject(null, new Point3d(x, H, 0), SocketLayer.Layer);
      Crossing.BlockName = "SS_CROSSING";
      if (this.ObjectList.Count > 0)
      {
        int index = this.ObjectList.Count - 1;
        this.ObjectList.Insert(index, this.Crossing);
      }
    }

    /// <summary>
    /// Only Y is moved, and nothing happens before AddCrossing.
    /// </summary>
    public void SetCrossingHeight(double height)
    {
      if (this.Crossing == null)
        return;

      this.Crossing.Coord = new Point3d(Crossing.Coord.X, height, Crossing.Coord.Z);
    }

    public SchemaObject Crossing { get; private set; }

    public SchemaObject ShellConnector { get; private set; }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
      base.Draw(context, basePoint);
      // Children are not iterated here, unlike A3Rect.Draw.
      foreach (SchemaObject schemaObject in ObjectList)
      {
        schemaObject.Draw(context);
      }
    }

    public override void LinkObjects()
    {
      SchemaObject schemaObject = null;
      foreach (SchemaObject current in ObjectList)
      {
        if (schemaObject != null)
        {
          LinkTwoShemaObjects(schemaObject, current, SocketLayer.Layer, new List<Point3d>());
        }
        foreach (SchemaObject child in current.Children)
        {
          LinkTwoShemaObjects(current, child, SocketLayer.Layer, new List<Point3d>());
        }
        schemaObject = current;
      }
    }

    /// <summary>
    /// Sides other than TOP and BOTTOM are ignored.
    /// </summary>
    internal void ShowArrows(AllignSides allignSides)
    {
      List<OpsSchemaArrow> arrows = null;
      if (allignSides == AllignSides.TOP)
      {
        arrows = this._topArrows;
      }
      else if (allignSides == AllignSides.BOTTOM)
      {
        arrows = this._bottomArrows;
      }

      if (arrows == null)
        return;

      foreach (OpsSchemaArrow arrow in arrows)
      {
        arrow.SetRealArrows(allignSides);
      }
    }
  }
}
