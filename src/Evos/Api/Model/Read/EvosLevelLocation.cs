using Evos.Api.Model.Identifiers;

namespace Evos.Api.Model.Read;

/// <summary>
/// A level (storey) of a product of the collaboration repository, found by walking the product's
/// instances: where it is and how it is placed.
/// </summary>
public sealed class EvosLevelLocation
{
    /// <summary> The path of names down to the level, such as "Site - Building (Level 1)". </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary> The product that holds the level instance. </summary>
    public EvosModelId? ContainerId { get; set; }

    /// <summary> The level instance. </summary>
    public EvosInstanceRef? LevelInstanceId { get; set; }

    /// <summary> The placement of the level in its container, or null. </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }

    /// <inheritdoc/>
    public override string ToString() => Path;
}
