namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A straight curve, bound by two end points or unbound along a direction.
    /// </summary>
    public interface ILine : ICurve
    {
    }
}
