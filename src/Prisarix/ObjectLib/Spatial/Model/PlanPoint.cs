namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// A point in plan space.
/// </summary>
/// <param name="X">Plan-x.</param>
/// <param name="Y">Plan-y.</param>
public readonly record struct PlanPoint(double X, double Y);
