namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A closed loop of contiguous curves, the profile for extrusions, revolutions and blends.
    /// </summary>
    public interface ICurveLoop
    {
    }
}
