using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Levels;

/// <summary>
/// The predefined family that links a product instance to the level it stands on.
/// </summary>
public interface IProductCurrentLevel
{
    /// <summary> The level's instance, or <see cref="InstanceId.Empty"/>. </summary>
    InstanceId LevelId { get; }
}
