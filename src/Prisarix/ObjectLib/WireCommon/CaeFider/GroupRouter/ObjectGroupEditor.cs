/*
 * Edits and queries how an electrical group is tied to trace objects through records kept as
 * children of a trace's canal. An ElGroupSegment marks the group as routed there, and an
 * ElBanGroupSegment bans it. Routing checks only the object's own canal, while ban checks and bulk
 * ban removal also cover the canals of a vertical trace's segments. Every change saves the
 * affected canal, and deleting a record refreshes the title names of the remaining records of that
 * type. Mutating methods return true when something was added or removed.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;

[Component]
public sealed class ObjectGroupEditor: IObjectGroupEditor,IObjectGroupChecker
{
    #region Implementation of IObjectGroupChecker

    public bool IsRouted(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        ScsCanal? canal = TraceCanalResolver.GetObjectCanal(traceObject);
        return canal != null && FindMarker(canal, group) != null;
    }

    /// <summary>
    /// Returns true if the group is banned on the object's own canal or on any of its segment
    /// canals, stopping at the first ban found.
    /// </summary>
    public bool IsBanned(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        foreach (ScsCanal canal in TraceCanalResolver.GetObjectAndSegmentCanals(traceObject))
        {
            if (canal.FindGroupBan(group.AcId) != null) return true;
        }
        return false;
    }

    public bool IsSegmentBanned(ScsVerticalStructSegment segment, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(segment);
        Guard.ThrowIf.Argument.IsNull(group);
        return GroupBanResolver.IsBanned(segment, group.AcId);
    }

    #endregion
        
    #region Implementation of IObjectGroupEditor

    /// <summary>
    /// Clears bans on the object and its segment canals first, then reuses an existing route marker
    /// or creates a new one. It returns true whenever the object has a canal.
    /// </summary>
    public bool RouteRemovingAllBans(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        RemoveAllBans(traceObject, group);
        return RouteRemovingObjectBan(traceObject, group);
    }

    public bool RouteRemovingObjectBan(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        ScsCanal? canal = TraceCanalResolver.GetObjectCanal(traceObject);
        if (canal == null)
        {
            return false;
        }

        RemoveBanFromCanal(canal, group);
        (FindMarker(canal, group) ?? CreateRecord<ElGroupSegment>(canal))
            .BindToGroup(group);
        canal.Save();
        return true;
    }

    /// <summary>
    /// The route and the ban may be on different objects: the route is removed from traceObject,
    /// while the ban is placed on target's ban canal. Both steps run even if the first one changes
    /// nothing.
    /// </summary>
    public bool BanRemovingRoute(IAcadObject traceObject, IAcadObject target, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(group);
        bool result1 = RemoveRoute(traceObject, group);
        bool result2 = AddBan(target, group);
        return result1 || result2;
    }
    /// <summary>
    /// A vertical segment target lifts the ban for that one segment only. Any other target removes
    /// the route and every ban from traceObject.
    /// </summary>
    public bool RemoveSegmentBanOrRouteAndAllBans(IAcadObject traceObject, IAcadObject target, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(group);
        if(target is ScsVerticalStructSegment segment)
        {
            return RemoveSegmentBan(traceObject, segment, group);
        }
        return RemoveRouteAndAllBans(traceObject, group);
    }

    public bool RemoveRouteAndAllBans(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        bool result1 = RemoveRoute(traceObject, group);
        bool result2 = RemoveAllBans(traceObject, group);
        return result1 || result2;
    }

    public bool RemoveRoute(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        ScsCanal? canal = TraceCanalResolver.GetObjectCanal(traceObject);
        ElGroupSegment? marker;
        if (canal == null || (marker = FindMarker(canal, group)) == null)
        {
            return false;
        }

        DeleteRecord(canal, marker);
        return true;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Reuses the canal's existing ban record for the group if there is one, so repeated calls do
    /// not create duplicates.
    /// </summary>
    internal bool AddBan(IAcadObject target, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(group);
        ScsCanal? canal = GroupBanResolver.GetCanalForBan(target);
        if (canal == null)
        {
            return false;
        }
        (canal.FindGroupBan(group.AcId) ?? CreateRecord<ElBanGroupSegment>(canal))
            .BindToGroup(group);            
        canal.Save();
        return true;
    }

    /// <summary>
    /// Narrows an object-level ban down to a single exception. If the object's canal bans the
    /// group, every other descendant segment gets its own ban through AddBan, and the object ban is
    /// removed. For example, with segments S1, S2 and S3 and S2 being unbanned, S1 and S3 end up
    /// banned. Any ban on the segment's own canal is removed as well.
    /// </summary>
    internal bool RemoveSegmentBan(IAcadObject verticalObject, ScsVerticalStructSegment segment, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(verticalObject);
        Guard.ThrowIf.Argument.IsNull(segment);
        Guard.ThrowIf.Argument.IsNull(group);
        bool result = false;
        
        ScsCanal? canal = TraceCanalResolver.GetObjectCanal(verticalObject);
        if (canal != null && canal.FindGroupBan(group.AcId) != null)
        {
            var children = verticalObject.GetChildrenRecursively<ScsVerticalStructSegment>();
            foreach(ScsVerticalStructSegment child in children)
            {
                if (child == segment)
                {
                    continue;
                }
                AddBan(child, group);
            }
            result = RemoveBanFromCanal(canal, group);
        }
        var segmentCanal = segment.GetChild<ScsCanal>();
        if (segmentCanal != null)
            result |= RemoveBanFromCanal(segmentCanal, group);
        return result;
    }

    internal bool RemoveAllBans(IAcadObject traceObject, ICaeFider group)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        Guard.ThrowIf.Argument.IsNull(group);
        bool result = false;
        foreach (ScsCanal canal in TraceCanalResolver.GetObjectAndSegmentCanals(traceObject))
        {
            result |= RemoveBanFromCanal(canal, group);
        }
        return result;
    }

    /// <summary>
    /// Linear scan that returns the first route marker whose group reference has the fider's AcId,
    /// or null if none matches.
    /// </summary>
    private static ElGroupSegment? FindMarker(ScsCanal canal, ICaeFider group)
    {
        foreach (var marker in canal.GetChildren<ElGroupSegment>())
        {
            if (marker.GroupRef.AcId == group.AcId)
            {
                return marker;
            }
        }
        return null;
    }

    private static bool RemoveBanFromCanal(ScsCanal canal, ICaeFider group)
    {
        ElBanGroupSegment? currentMarker = canal.FindGroupBan(group.AcId);
        if (currentMarker == null)
        {
            return false;
        }
        DeleteRecord(canal, currentMarker);
        return true;
    }

    /// <summary>
    /// Creates the record through the canal net's object factory on the canal's paper id and
    /// attaches it as a child of the canal. A factory result that is not a T trips the guard. The
    /// caller is responsible for saving.
    /// </summary>
    private static T CreateRecord<T>(ScsCanal canal)
        where T : class, IBaseGroupSegment
    {
        var record = canal.Net.ObjectFactory.CreateDo(typeof(T), canal.AcId.paperId) as T;
        Guard.ThrowIf.Variable.IsNull(record);
        canal.AddChild(record);
        return record;
    }

    /// <summary>
    /// Deletes the record first, so the remaining markers of type T refresh their titles without
    /// it, and then saves the canal.
    /// </summary>
    private static void DeleteRecord<T>(ScsCanal canal, T record) 
        where T : class, IBaseGroupSegment  
    {
        record.Delete();
        foreach (var marker in canal.GetChildren<T>())
        {
            marker.UpdateTitleName();
        }
        canal.Save();
    }
    #endregion

}
