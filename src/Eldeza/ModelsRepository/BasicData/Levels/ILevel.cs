using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Levels;

/// <summary>
/// The predefined family that makes a product instance a level (a floor) of a building.
/// </summary>
public interface ILevel
{
    /// <summary> The level's instance: the one product instances refer to as their level. </summary>
    InstanceId<ILevel> FamilyId { get; }

    /// <summary> The level's name. </summary>
    string LevelName { get; }
}
