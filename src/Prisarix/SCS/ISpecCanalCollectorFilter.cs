namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="ISpecCanalCollectorFilter" />
/// </summary>
public interface ISpecCanalCollectorFilter
{
    /// <summary>
    /// Method IsSupportedSpace
    /// </summary>
    /// <param name="canal">The canal<see cref="IScsCanal"/></param>
    /// <param name="spaceItem">The spaceItem<see cref="GroomingSpaceItem"/></param>
    /// <returns>The <see cref="bool"/></returns>
    bool IsSupportedSpace(IScsCanal canal, GroomingSpaceItem spaceItem);
}
