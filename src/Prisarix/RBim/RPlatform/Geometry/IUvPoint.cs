namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A point in a face's own (u, v) parameter space.
    /// </summary>
    public interface IUvPoint
    {
    }
}
