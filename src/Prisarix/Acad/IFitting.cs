namespace Prisarix.Acad;

/// <summary>
/// A fitting: a joining element of a route (a bend, tee, reducer and the like). Routing treats it
/// as part of the route it joins, and fitting creators are looked up by the types that implement it.
/// </summary>
public interface IFitting
{
    /// <summary>
    /// Removes the fitting from its net and the drawing (a route rebuilt through its node gets new fittings).
    /// </summary>
    void Delete();
}
