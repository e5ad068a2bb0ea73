/*
 * Builds the schema objects for one row's interface links and joins them into traces. Each link is
 * tied to a slot socket and an index. Callers add links with AddInterfaceLink, then set flags by
 * index with MarkStart, MarkEnd and SetDirection. All of this must happen before InitRect, because
 * InitRect reads Direction, IsStart and IsEnd to decide which top arrows, center circles and
 * bottom arrows each link gets. Every created object goes into both the rect's ObjectList and the
 * link's own ObjectList. LinkObjects then chains each link's objects in that order, labels the
 * traces with cable names, and joins the side arrows to the A3 rect's DeviceObject.
 */
using System;
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
  internal sealed class A2Rect : ARect, IComparable<A2Rect>
  {
    /// <summary>
    /// AddInterfaceLink returns early when the index is already present, so each index holds at
    /// most one link.
    /// </summary>
    private List<InterfaceLink> InterfaceLinks { get; } = new List<InterfaceLink>();

    /// <summary>
    /// Side arrows created by AddCenter; LinkObjects connects each one to A3.DeviceObject.
    /// </summary>
    private readonly List<SchemaObject> _arrowsToShell = new List<SchemaObject>();

    /// <summary>
    /// Top-edge (y 0) and bottom-edge (y H) arrows are kept apart so ShowArrows can switch on one
    /// side at a time.
    /// </summary>
    private readonly List<OpsSchemaArrow> _topArrows = new List<OpsSchemaArrow>();
    private readonly List<OpsSchemaArrow> _bottomArrows = new List<OpsSchemaArrow>();

    public A2Rect(ARect rect) : base(rect)
    {
    }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
      base.Draw(context, basePoint);

      // The base rect is still drawn; only the link objects are skipped.
      if (InterfaceLinks.Count == 0)
      {
        return;
      }

      DrawLinks(context);
    }

    public void InitRect()
    {
      // Links flagged CENTER reach the device row and get stacked center points; the rest go to
      // socketLinks.
      List<InterfaceLink> deviceLinks = new List<InterfaceLink>();
      List<InterfaceLink> socketLinks = new List<InterfaceLink>();

      // Removal happens on this copy, so InterfaceLinks is never changed while the loop below
      // enumerates it.
      socketLinks.AddRange(InterfaceLinks);

      foreach (InterfaceLink interfaceLink in InterfaceLinks)
      {
        if ((interfaceLink.Direction & SchemaInterfaceDirection.CENTER) == SchemaInterfaceDirection.CENTER)
        {
          socketLinks.Remove(interfaceLink);
          deviceLinks.Add(interfaceLink);
        }
      }

      // Sorting by Index through InterfaceLink.CompareTo stacks the center points in index order.
      CollectionUtills.InsertionSort(deviceLinks);

      double startY = Config.H - Config.H3;
      int deviceLinkCount = deviceLinks.Count;

      double currentY;
      // The device links are centered on startY with Ws spacing, using integer division. With 4
      // links, currentY starts at startY - 1.5Ws, giving -1.5, -0.5, +0.5 and +1.5 Ws. With 3
      // links it starts at startY - Ws, giving -1, 0 and +1 Ws.
      if (deviceLinkCount % 2 == 0)
      {
        currentY = startY - ((deviceLinkCount / 2 - 1) * Config.Ws + Config.Ws / 2d);
      }
      else
      {
        currentY = startY - deviceLinkCount / 2 * Config.Ws;
      }

      foreach (InterfaceLink interfaceLink in deviceLinks)
      {
        InitLink(interfaceLink, currentY);
        currentY += Config.Ws;
      }

      // No step here: every socket link gets the y just past the last device link, which is used
      // only if InitLink adds a center for it.
      foreach (InterfaceLink interfaceLink in socketLinks)
      {
        InitLink(interfaceLink, currentY);
      }
    }

    private void InitLink(InterfaceLink link, double y)
    {
      // Columns count in from the right edge: index 0 sits at W - Ws, and index 2 at W - 3Ws.
      double x = W - Config.Ws * (link.Index + 1);
      // A link flagged both UP and DOWN gets a full column: an up arrow, a center and a down
      // arrow. The center is added even without the CENTER flag.
      if ((link.Direction & SchemaInterfaceDirection.DOWN) == SchemaInterfaceDirection.DOWN && (link.Direction & SchemaInterfaceDirection.UP) == SchemaInterfaceDirection.UP)
      {
        AddTopPoint(link, x, ArrowDirection.UP);
        AddCenter(link, x, y);
        AddBottomPoint(link, x, ArrowDirection.DOWN);
        return;
      }

      // Objects are added top to bottom because LinkObjects joins consecutive entries of
      // link.ObjectList. A start link has no top arrow, an end link has no bottom arrow, and a
      // through link gets a center only with CENTER.
      if ((link.Direction & SchemaInterfaceDirection.DOWN) == SchemaInterfaceDirection.DOWN)
      {
        if (link.IsStart)
        {
          AddCenter(link, x, y);
          AddBottomPoint(link, x, ArrowDirection.DOWN);
        }
        else if (link.IsEnd)
        {
          AddTopPoint(link, x, ArrowDirection.DOWN);
          AddCenter(link, x, y);
        }
        else
        {
          AddTopPoint(link, x, ArrowDirection.DOWN);
          if ((link.Direction & SchemaInterfaceDirection.CENTER) == SchemaInterfaceDirection.CENTER)
          {
            AddCenter(link, x, y);
          }
          AddBottomPoint(link, x, ArrowDirection.DOWN);
        }
        return;
      }

      // The UP branch mirrors the DOWN branch with upward arrows. A link with neither flag gets no
      // objects at all.
      if ((link.Direction & SchemaInterfaceDirection.UP) == SchemaInterfaceDirection.UP)
      {
        if (link.IsStart)
        {
          AddCenter(link, x, y);
          AddBottomPoint(link, x, ArrowDirection.UP);
        }
        else if (link.IsEnd)
        {
          AddTopPoint(link, x, ArrowDirection.UP);
          AddCenter(link, x, y);
        }
        else
        {
          AddTopPoint(link, x, ArrowDirection.UP);
          if ((link.Direction & SchemaInterfaceDirection.CENTER) == SchemaInterfaceDirection.CENTER)
          {
            AddCenter(link, x, y);
          }

          AddBottomPoint(link, x, ArrowDirection.UP);
        }
        return;
      }
    }


    /// <summary>
    /// Each arrow is registered in three places: ObjectList, the link's ObjectList for chaining and
    /// drawing, and _topArrows for ShowArrows.
    /// </summary>
    private void AddTopPoint(InterfaceLink link, double xPos, ArrowDirection direction)
    {
      OpsSchemaArrow arrow = new OpsSchemaArrow(AllignSides.TOP, direction, new Point3d(xPos, 0, 0), GetInterfaceLayerFor(link).Layer);
      ObjectList.Add(arrow);
      link.ObjectList.Add(arrow);
      _topArrows.Add(arrow);
    }

    private void AddBottomPoint(InterfaceLink link, double xPos, ArrowDirection direction)
    {
      OpsSchemaArrow arrow = new OpsSchemaArrow(AllignSides.BOTTOM, direction, new Point3d(xPos, H, 0), GetInterfaceLayerFor(link).Layer);
      ObjectList.Add(arrow);
      link.ObjectList.Add(arrow);
      _bottomArrows.Add(arrow);
    }

    /// <summary>
    /// A small circle is placed at (x, y), plus a side arrow at the right edge W on the same y. The
    /// side arrow is made a child of the circle, so LinkObjects joins the two. Master links get a
    /// left arrow, the others a right arrow.
    /// </summary>
    private void AddCenter(InterfaceLink link, double xPos, double y)
    {
      SchemaObject obj = new SchemaObject(null, new Point3d(xPos, y, 0), GetInterfaceLayerFor(link).Layer) { BlockName = "SS_CIRCLE_LITTLE" };
      ObjectList.Add(obj);
      link.ObjectList.Add(obj);

      string dir = link.IsMasterLink ? "SS_ARROW_LEFT" : "SS_ARROW_RIGHT";
      SchemaObject arrow = new SchemaObject(null, new Point3d(W, y, 0), GetInterfaceLayerFor(link).Layer) { BlockName = dir };
      ObjectList.Add(arrow);
      obj.Children.Add(arrow);
      _arrowsToShell.Add(arrow);
    }

    /// <summary>
    /// Only objects held in link lists are iterated; the children added by AddCenter are not
    /// visited by this loop.
    /// </summary>
    private void DrawLinks(IDrawContext context)
    {
      foreach (InterfaceLink interfaceLink in InterfaceLinks)
      {
        foreach (SchemaObject schemaObject in interfaceLink.ObjectList)
        {
          schemaObject.Draw(context);
        }
      }
    }

    /// <summary>
    /// Within each link, consecutive objects are joined, and each object is joined to its children.
    /// All of those traces get cable data. The side arrows are then joined to the device object
    /// without cable data.
    /// </summary>
    public override void LinkObjects()
    {
      foreach (InterfaceLink interfaceLink in InterfaceLinks)
      {
        // Resetting per link keeps one link's last object from joining the next link's first.
        SchemaObject prevArrow = null;
        foreach (SchemaObject schemaObject in interfaceLink.ObjectList)
        {
          if (prevArrow != null)
          {
            OpsSchemaTrace result = LinkTwoShemaObjects(prevArrow, schemaObject, GetInterfaceLayerFor(interfaceLink).Layer, new List<Point3d>());
            SetCableData(result, interfaceLink);
          }

          prevArrow = schemaObject;
          foreach (SchemaObject childObject in schemaObject.Children)
          {
            OpsSchemaTrace result = LinkTwoShemaObjects(schemaObject, childObject, GetInterfaceLayerFor(interfaceLink).Layer, new List<Point3d>());
            SetCableData(result, interfaceLink);
          }
        }
      }

      A3Rect a3 = A3;
      // Nothing is linked to the shell when no link got a center or A3 has no device object.
      if (_arrowsToShell.Count == 0)
        return;

      if (a3?.DeviceObject == null)
        return;

      foreach (SchemaObject schemaObject in _arrowsToShell)
      {
        LinkTwoShemaObjects(schemaObject, a3.DeviceObject, schemaObject.Layer, new List<Point3d>());
      }
    }

    /// <summary>
    /// A null trace is ignored. The cable name falls back to an empty string when the socket, cord
    /// or Db is null, and SaveMe is called afterwards.
    /// </summary>
    private void SetCableData(OpsSchemaTrace linkTrace, InterfaceLink link)
    {
      if (linkTrace == null)
        return;

      linkTrace.CableData = link?.SlotSocket?.UsingCord?.Db?.DbName ?? string.Empty;
      linkTrace.SaveMe();
    }

    public bool ContainsIndex(int index)
    {
      foreach (InterfaceLink interfaceLink in InterfaceLinks)
      {
        if (interfaceLink.Index == index)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// For an existing index the new slotSocket is ignored; only the CENTER and master flags may be
    /// added. isMaster counts only together with isDeviceRow, and neither flag is ever cleared.
    /// </summary>
    public void AddInterfaceLink(IOpsSlotSocket slotSocket, int index, bool isDeviceRow, bool isMaster)
    {
      Guard.ThrowIf.Argument.IsNull(slotSocket, nameof(slotSocket));

      foreach (InterfaceLink link in InterfaceLinks)
      {
        if (link.Index == index)
        {
          if (isDeviceRow)
          {
            link.Direction |= SchemaInterfaceDirection.CENTER;
            if (isMaster)
            {
              link.IsMasterLink = true;
            }
          }
          return;
        }
      }

      InterfaceLink interfaceLink = new InterfaceLink(index, slotSocket);
      if (isDeviceRow)
      {
        interfaceLink.Direction |= SchemaInterfaceDirection.CENTER;
        if (isMaster)
        {
          interfaceLink.IsMasterLink = true;
        }
      }
      InterfaceLinks.Add(interfaceLink);
    }

    public int LinkObjectsCount => InterfaceLinks.Count;

    public int RowIndex { get; set; }

    /// <summary>
    /// Rows sort by RowIndex; a null sorts before any row.
    /// </summary>
    public int CompareTo(A2Rect other)
    {
      if (other == null)
      {
        return 1;
      }
      return this.RowIndex.CompareTo(other.RowIndex);
    }

    /// <summary>
    /// Every link with the given index is marked; an unknown index changes nothing.
    /// </summary>
    internal void MarkStart(int index)
    {
      foreach (InterfaceLink link in InterfaceLinks)
      {
        if (link.Index == index)
        {
          link.IsStart = true;
        }
      }
    }

    internal void MarkEnd(int index)
    {
      foreach (InterfaceLink link in InterfaceLinks)
      {
        if (link.Index == index)
        {
          link.IsEnd = true;
        }
      }
    }

    /// <summary>
    /// Flags are ORed in, so SetDirection can add directions but never remove one.
    /// </summary>
    internal void SetDirection(int index, SchemaInterfaceDirection dir)
    {
      foreach (InterfaceLink link in InterfaceLinks)
      {
        if (link.Index == index)
        {
          link.Direction |= dir;
        }
      }
    }

    public A3Rect A3 { get; set; }

    /// <summary>
    /// Sides other than TOP and BOTTOM are ignored.
    /// </summary>
    internal void ShowArrows(AllignSides allignSides)
    {
      List<OpsSchemaArrow> arrows = null;
      if (allignSides == AllignSides.TOP)
      {
        arrows = _topArrows;
      }
      else if (allignSides == AllignSides.BOTTOM)
      {
        arrows = _bottomArrows;
      }

      if (arrows == null)
        return;

      foreach (OpsSchemaArrow arrow in arrows)
      {
        arrow.SetRealArrows(allignSides);
      }
    }

    private OpsSchemaLayerSettings GetInterfaceLayerFor(InterfaceLink interfaceLink)
    {
      return GetSlotSocketLayer(interfaceLink.SlotSocket);
    }
  }

  /// <summary>
  /// One column of a row, tied to a slot socket. The order of ObjectList defines how its objects
  /// are chained into traces.
  /// </summary>
  internal sealed class InterfaceLink : IComparable<InterfaceLink>
  {
    public IOpsSlotSocket SlotSocket { get; }

    public int Index { get; }

    public List<SchemaObject> ObjectList { get; } = new List<SchemaObject>();

    public InterfaceLink(int index, IOpsSlotSocket slotSocket)
    {
      Guard.ThrowIf.Argument.IsNull(slotSocket, nameof(slotSocket));

      this.Index = index;
      this.SlotSocket = slotSocket;
    }

    public bool IsStart { get; set; }
    public bool IsEnd { get; set; }

    public bool IsMasterLink { get; set; }

    public SchemaInterfaceDirection Direction { get; set; }

    /// <summary>
    /// Links sort by Index; a null sorts first.
    /// </summary>
    public int CompareTo(InterfaceLink other)
    {
      if (other == null)
      {
        return 1;
      }
      return this.Index.CompareTo(other.Index);
    }
  }
}
