namespace Prisarix.EBimTools.ProfileFactories.CachedFactories
{
    /// <summary>
    /// A profile factory that keeps the profile made for each section item. Its typed Create is found
    /// by reflection; the factory is registered for the section type its EBimProfileFactoryAttribute
    /// names.
    /// </summary>
    public interface IEBimProfileCachedFactory
    {
    }
}
