/*
 * Lays out a row's device column. InitObject places the control device's object at (W/2, H - H3).
 * Depending on flags set earlier by SetBottomReturnTrain and SetStartTrain, it also adds
 * return-train circles and an arrow, recording how they connect as SubTrainPath entries. Those
 * flags and ReturnTrainHeight must be set before InitObject runs. LinkObjects then joins the
 * device object to A4.ShellConnector with a trace labelled by the output cables, and draws each
 * recorded path. Draw shows the objects and the device title only when ControlDevice is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
  internal sealed class A3Rect : ARect
  {
    /// <summary>
    /// Output sockets supply both the trace layer and the cable list.
    /// </summary>
    private readonly List<SocketItem> _outSockets;
    private bool _hasBottomReturnTrain;
    private bool _hasReturnTrain;

    private readonly List<SubTrainPath> _pathes = new List<SubTrainPath>();

    public A3Rect(ARect rect, List<SocketItem> outSockets) : base(rect)
    {
      Guard.ThrowIf.Argument.IsNull(outSockets, nameof(outSockets));
      _outSockets = outSockets;
    }

    /// <summary>
    /// Uses the first output socket's layer, falling back to the train layer when the list is empty
    /// or its first item has no socket.
    /// </summary>
    private OpsSchemaLayerSettings FirstSocketLayer
    {
      get
      {
        var socket = _outSockets.FirstOrDefault()?.SlotSocket;
        if (socket != null)
        {
          return GetSlotSocketLayer(socket);
        }
        return Config.TrainLayer;
      }
    }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
      base.Draw(context, basePoint);
      if (ControlDevice == null)
      {
        return;
      }

      foreach (SchemaObject schemaObject in ObjectList)
      {
        schemaObject.Draw(context);
        foreach (SchemaObject child in schemaObject.Children)
        {
          child.Draw(context);
        }
      }
      double x = W / 2d;
      // The title sits NoteHeight below the device object's y of H - H3.
      double y = H - Config.H3 - Config.NoteHeight;
      Point3d height = new Point3d(x, y, 0);
      SetText(context, basePoint, height, ControlDevice.TitleName);
    }

    public override void LinkObjects()
    {
      // An empty ObjectList means InitObject has not run, so there is no DeviceObject to link.
      if (ObjectList.Count == 0)
      {
        return;
      }

      if (A4?.ShellConnector == null)
      {
        return;
      }
      var linkTrace = LinkTwoShemaObjects(DeviceObject, A4.ShellConnector, FirstSocketLayer.Layer, new List<Point3d>());
      SetAllCables(linkTrace);
      foreach (var path in _pathes)
      {
        // Recorded paths pass their PathPointsRes as route points, where the other links pass a
        // new empty list.
        LinkTwoShemaObjects(path.StartObject, path.EndObject, FirstSocketLayer.Layer, path.PathPointsRes);
      }
    }

    private void SetAllCables(OpsSchemaTrace linkTrace)
    {
      if (linkTrace == null)
        return;

      linkTrace.CableData = GetOutputCables();
      linkTrace.SaveMe();
    }

    /// <summary>
    /// Counts cables by DbId and writes one line per cable. Three sockets whose cords are wire A,
    /// wire A and wire B give "2xA" and "B" on separate lines. A wire with no name shows as "no
    /// name".
    /// </summary>
    private string GetOutputCables()
    {
      StringBuilder builder = new StringBuilder();
      List<ElWire> allCables = _outSockets.SelectNotNull(
        x => x?.SlotSocket?.UsingCord?.Db)
          .ToList();

      foreach (ElWire uniqCable in allCables.Distinct())
      {
        string name = uniqCable.DbName ?? "no name";
        int count = allCables.Count(
          cable => cable != null && cable.DbId == uniqCable.DbId);

        string cableNameWithCount = count == 1
          ? name
          : $"{count}x{name}";

        AddNextLine(builder, cableNameWithCount);
      }

      return builder.ToString();
    }

    /// <summary>
    /// Lines are separated by CRLF, with no separator before the first line.
    /// </summary>
    private void AddNextLine(StringBuilder builder, String line)
    {
      if (builder.Length == 0)
      {
        builder.Append(line);
        return;
      }

      builder.Append("\r\n");
      builder.Append(line);
    }

    /// <summary>
    /// With both flags, a bottom-edge circle and a left arrow at (W + W4, ReturnTrainHeight) each
    /// run to a middle circle at ReturnTrainHeight, which runs to the device. With only the bottom
    /// flag, the bottom circle runs straight to the device. With only the start flag, the arrow
    /// runs through the middle circle to the device. With neither flag, only the device object
    /// exists.
    /// </summary>
    public void InitObject()
    {
      double x = W / 2d;
      double y = H - Config.H3;
      this.DeviceObject = new SchemaObject(ControlDevice, new Point3d(x, y, 0), Config.ShellLayer.Layer);
      ObjectList.Add(DeviceObject);
      if (_hasBottomReturnTrain && _hasReturnTrain)
      {
        SchemaObject schemaObject = new SchemaObject(new Point3d(x, H, 0), FirstSocketLayer.Layer) { BlockName = "SS_CIRCLE_LITTLE" };
        ObjectList.Add(schemaObject);
        SchemaObject schemaObject2 = new SchemaObject(new Point3d(W + Config.W4, ReturnTrainHeight, 0), FirstSocketLayer.Layer) { BlockName = "SS_ARROW_LEFT_RC" };
        ObjectList.Add(schemaObject2);
        SchemaObject schemaObject3 = new SchemaObject(null, new Point3d(x, ReturnTrainHeight, 0), FirstSocketLayer.Layer) { BlockName = "SS_CIRCLE_LITTLE" };
        ObjectList.Add(schemaObject3);
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject,
          EndObject = schemaObject3
        });
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject2,
          EndObject = schemaObject3
        });
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject3,
          EndObject = DeviceObject
        });
        return;
      }
      if (this._hasBottomReturnTrain)
      {
        SchemaObject schemaObject4 = new SchemaObject(new Point3d(x, H, 0), FirstSocketLayer.Layer) { BlockName = "SS_CIRCLE_LITTLE" };
        ObjectList.Add(schemaObject4);
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject4,
          EndObject = DeviceObject
        });
        return;
      }
      if (this._hasReturnTrain)
      {
        SchemaObject schemaObject5 = new SchemaObject(new Point3d(W + Config.W4, ReturnTrainHeight, 0), FirstSocketLayer.Layer) { BlockName = "SS_ARROW_LEFT_RC" };
        ObjectList.Add(schemaObject5);
        SchemaObject schemaObject6 = new SchemaObject(null, new Point3d(x, ReturnTrainHeight, 0), FirstSocketLayer.Layer) { BlockName = "SS_CIRCLE_LITTLE" };
        ObjectList.Add(schemaObject6);
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject5,
          EndObject = schemaObject6
        });
        this._pathes.Add(new SubTrainPath
        {
          StartObject = schemaObject6,
          EndObject = DeviceObject
        });
      }
    }

    public SchemaObject DeviceObject { get; private set; }

    public IBusDevice ControlDevice { get; set; }

    public double ReturnTrainHeight { private get; set; }

    public A4Rect A4 { get; set; }

    /// <summary>
    /// Only sets the flag InitObject reads, so it must be called before InitObject.
    /// </summary>
    public void SetBottomReturnTrain(A3ReturnTrainRect prevRect)
    {
      _hasBottomReturnTrain = true;
    }

    /// <summary>
    /// Only sets the return-train flag InitObject reads; call it before InitObject.
    /// </summary>
    internal void SetStartTrain(SocketItem socketItem)
    {
      this._hasReturnTrain = true;
    }
  }
}
