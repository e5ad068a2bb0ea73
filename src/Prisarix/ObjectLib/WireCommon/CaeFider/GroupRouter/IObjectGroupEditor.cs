using System.Diagnostics.CodeAnalysis;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;

/// <summary>
/// Edits the routes and bans that tie a trace object to a group board. Every bool member reports
/// whether the edit was made.
/// </summary>
public interface IObjectGroupEditor : IObjectGroupChecker
{
    /// <exception cref="System.ArgumentNullException"><paramref name="traceObject"/> is <see langword="null"/>
    /// or <paramref name="group"/> is <see langword="null"/>
    /// or <paramref name="traceObject"/> plays the @any role in the <paramref name="group"/></exception>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="traceObject"/> play none role in the <paramref name="group"/></exception>
    bool RouteRemovingAllBans(Acad.IAcadObject traceObject, ICaeFider group);
    /// <summary>
    /// Takes the same traceObject and group arguments as RouteRemovingAllBans, but removes only the
    /// ban on this object rather than all bans.
    /// </summary>
    bool RouteRemovingObjectBan(Acad.IAcadObject traceObject, ICaeFider group);

    /// <exception cref="System.ArgumentNullException"><paramref name="traceObject"/> is <see langword="null"/>
    /// or <paramref name="target"/> is <see langword="null"/>
    /// or <paramref name="group"/> is <see langword="null"/>
    /// or <paramref name="traceObject"/> plays the @any role in the <paramref name="group"/></exception>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="traceObject"/> play none role in the <paramref name="group"/></exception>
    bool BanRemovingRoute(Acad.IAcadObject traceObject, Acad.IAcadObject target, ICaeFider group);

    /// <exception cref="System.ArgumentNullException"><paramref name="traceObject"/> is <see langword="null"/>
    /// or <paramref name="target"/> is <see langword="null"/>
    /// or <paramref name="group"/> is <see langword="null"/>
    /// or <paramref name="traceObject"/> plays the @any role in the <paramref name="group"/></exception>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="traceObject"/> play none role in the <paramref name="group"/></exception>
    bool RemoveSegmentBanOrRouteAndAllBans(Acad.IAcadObject traceObject, Acad.IAcadObject target, ICaeFider group);
    /// <exception cref="System.ArgumentNullException"><paramref name="traceObject"/> is <see langword="null"/>
    /// or <paramref name="group"/> is <see langword="null"/>
    /// or <paramref name="traceObject"/> plays the @any role in the <paramref name="group"/></exception>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="traceObject"/> play none role in the <paramref name="group"/></exception>
    bool RemoveRouteAndAllBans(Acad.IAcadObject traceObject, ICaeFider group);
    /// <summary>
    /// Removes the route only. Unlike RemoveRouteAndAllBans, it leaves bans in place.
    /// </summary>
    bool RemoveRoute(Acad.IAcadObject traceObject, ICaeFider group);
}
