namespace Prisarix.SCS;

/// <summary>
/// The settings
/// </summary>
public interface ISpaceType
{
    /// <summary>
    /// The space type
    /// </summary>
    GroomingSpaceTypeEnum SpaceType { get; }
}
