/*
 * Assigns cords to the bus segments under one bus root and sets their TakeIntoAccount flags,
 * working only by mutating the passed items. If a child is a box point, cords come from the boxes'
 * contact groups and are carried forward segment by segment. Otherwise each segment falls back to
 * the socket's cord, which a matching cable union can replace. A final pass clears TakeIntoAccount
 * beside contact groups marked UseTogether.
 */
using System.Linq;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Acad;
using Prisarix.Studio.Tree;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.BusBuilder
{
  /// <summary>
  /// Осуществялет распределение кабеля по участкам трасс
  /// </summary>
  internal sealed class WireRouter
  {
    #region Методы (общие)

    public void RouteWire(IBusMainPointItem root, OpsBusNetCableUnions cableUnions)
    {
      var firstBox = FindFirstBox(root, out var index);

      if (firstBox == null)
      {
        RouteSocketWire(root, cableUnions);
      }
      else
      {
        RouteBoxWire(root, index, firstBox); 
      }

      // This pass runs after routing and only clears flags. The last child is never inspected.
      CheckTogetherCable(root);
    }

    private void CheckTogetherCable(IBusMainPointItem root)
    {
      for (var i = 0; i < root.Children.Count - 1; i++)
      {

        var child = root.Children[i];
        switch (child)
        {
          case IBoxPointItem _:
            MarkTogetherPrevPath(i, root, child);
            break;
          case BusSegmentItem _ :
            MarkTogetherNextPath(i, root, child);
            break;
        }
        
      }
    }

    private void MarkTogetherNextPath(int i, IItemComposite root, IItem child)
    {
      var busSegmentItem = child as BusSegmentItem;
      // The flag is cleared only on a segment directly after a box whose outgoing contact group is
      // used together.
      if (i - 1 < 0 || !(root.Children[i-1] is IBoxPointItem))
        return;
      
      var group = (root.Children[i - 1] as IBoxPointItem).NextContactGroup;
      
      if (group == null || !group.UseTogether)
        return;

      busSegmentItem.TakeIntoAccount = false;
    }

    private void MarkTogetherPrevPath(int i, IItemComposite root, IItem child)
    {
      var boxItem = child as IBoxPointItem;
      if (!boxItem.ContactGroup.UseTogether)
        return;

      // Clears the flag on the segment directly before a box whose incoming group is used
      // together.
      if (i - 1 >= 0 && root.Children[i-1] is BusSegmentItem)
        ((BusSegmentItem)root.Children[i - 1]).TakeIntoAccount = false;
    }

    private void RouteBoxWire(IItemComposite root, int index, IBoxPointItem firstBox)
    {
      // Example with children S0, A, S1, B, S2, P: S0 gets A's incoming cord, S1 gets A's outgoing
      // cord and S2 gets B's outgoing cord. If A has no outgoing group, S1 and S2 keep their
      // cords.
      var cordDbId = firstBox.ContactGroup.UsingCord.DbId;
      
      foreach (var item in root.Children)
      {
        if (item is IBoxPointItem)
          break;

        if (item is BusSegmentItem busSegmentItem)
        {
          busSegmentItem.Wire.DbId = cordDbId;
        }

      }

      firstBox.ContactGroup.WireRouted = true;
      if (firstBox.NextContactGroup == null)
        return;


      cordDbId = firstBox.NextContactGroup.UsingCord.DbId;

      firstBox.ContactGroup.WireRouted = true;
      firstBox.NextContactGroup.WireRouted = true;


      IOpsBoxContactGroup prevContactGroup = firstBox.NextContactGroup;
      // Stopping one short of the end keeps Children[i + 1] valid.
      for (var i = index + 1; i < root.Children.Count - 1; i++)
      {
        var child = root.Children[i];

        var nextPoint = root.Children[i + 1] as IPointItem;

        if (child is BusSegmentItem busSegmentItem)
        {
          busSegmentItem.Wire.DbId = cordDbId;

          //проверка, что следующий участок, тоже часть группы.

          if (nextPoint is IBoxPointItem next)
          {
            // The next box's flag is read before the loop reaches that box, so only earlier marks
            // count.
            if (next.ContactGroup.WireRouted
                && next.ContactGroup.BoxCableRouting != OpsBoxCableRoutingEnum.ToTransball)
            {
              busSegmentItem.TakeIntoAccount = false;
            }
            else
            {
              busSegmentItem.TakeIntoAccount = true;
            }
          }

          // A segment ending at the main point counts only when the last outgoing group routes
          // ToTransball.
          if (nextPoint is BusMainPointItem && prevContactGroup != null)
            busSegmentItem.TakeIntoAccount = prevContactGroup.BoxCableRouting ==
                                             OpsBoxCableRoutingEnum.ToTransball;





          continue;
        }

        if (!(child is IBoxPointItem boxItem))
          continue;
        
        boxItem.ContactGroup.WireRouted = true;
        // A box without an outgoing group ends routing, and later segments keep their existing
        // cords.
        if (boxItem.NextContactGroup == null)
          return;
        boxItem.NextContactGroup.WireRouted = true;
        prevContactGroup = boxItem.NextContactGroup;
        cordDbId = boxItem.NextContactGroup.UsingCord.DbId;
      }
    }

    private void RouteSocketWire(IBusMainPointItem root, OpsBusNetCableUnions cableUnions)
    {
      foreach (var busSegment in root.BusSegments)
      {
        // Only segments with a negative DbId take the socket's cord, and ProcessBusSegment may
        // then replace any segment's cord.
        if (busSegment.Wire.DbId < 0)
        {
          busSegment.Wire.DbId = root.SlotSocket.UsingCord.DbId;
        }
        ProcessBusSegment(busSegment, cableUnions);
      }
    }

    private IBoxPointItem FindFirstBox(IItemComposite root, out int index)
    {
      index = -1;

      for (var i = 0; i < root.Children.Count; i++)
      {
        var child = root.Children[i];

        if (child is IBoxPointItem box)
        {
          index = i;
          return box;
        }
      }

      return null;
    }
    #endregion



    private void ProcessBusSegment(BusSegmentItem busSegment, OpsBusNetCableUnions cableUnions)
    {
      var pointItem = busSegment.FromPoint as IPointItem;

      var fromDevice = pointItem?.MainObject?.GetParent<IOpsDevice>() as IOpsDevice;
      var toDevice = (busSegment.ToPoint as IPointItem)?.MainObject?.
        GetParent<IOpsDevice>() as IOpsDevice;


      // If either end is not a point inside a device, the segment is left unchanged. This check
      // also guarantees both endpoints are IPointItem for the casts below.
      if (fromDevice is null || toDevice is null)
        return;
     
      var point = (IPointItem) busSegment.FromPoint;
      var cableUnion = cableUnions.GetCableUnion(fromDevice, toDevice);
      if (cableUnion is null)
      {
        // This falls back to the reverse device pair and then checks support from the ToPoint end
        // instead.
        cableUnion = cableUnions.GetCableUnion(toDevice, fromDevice);
        point = (IPointItem)busSegment.ToPoint;
      }

      var unionItem =
        cableUnion?.FirstOrDefault(x => IsSupportConnection(point, x));

      if (unionItem is null)
        return;

      busSegment.CableUnion = unionItem;
      busSegment.Wire.DbId = unionItem.UsingCord.DbId;

      // The first union item accepting the point takes this segment's length and gives the segment
      // its cord.
      unionItem.Length = busSegment.LengthWithSafePrp;

    }
    private bool IsSupportConnection(IPointItem item, IOpsCableUnion opsCableUnion)
    {
      if (item is IBusPointItem busPointItem)
      {
        var opsSlotSocket = busPointItem.SlotSocket;
        var acadObject = busPointItem.MainObject;

        // A slot socket takes precedence over the drawing object. If there is neither, or the
        // point is not a bus point, any union item is accepted.
        if (opsSlotSocket != null)
          return opsCableUnion.IsSupportOut(opsSlotSocket);

        if (acadObject != null)
          return opsCableUnion.IsSupportOut(acadObject);
      }

      return true;
    }
  }
}
