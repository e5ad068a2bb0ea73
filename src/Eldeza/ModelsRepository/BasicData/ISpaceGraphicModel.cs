using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The predefined family of the placement of a product instance in the space of the product that
/// holds it.
/// </summary>
public interface ISpaceGraphicModel
{
    /// <summary> The instance's placement. </summary>
    TransformationMatrix Transformation { get; }
}
