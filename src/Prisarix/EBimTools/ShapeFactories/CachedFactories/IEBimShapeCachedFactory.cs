namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <summary>
    /// A shape factory that keeps the shape made for each view part. Its typed Create is found by
    /// reflection; the factory is registered for the view part type its EBimShapeFactoryAttribute
    /// names.
    /// </summary>
    public interface IEBimShapeCachedFactory
    {
    }
}
