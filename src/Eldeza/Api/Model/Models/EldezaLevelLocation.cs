using Evos.Api.Model.Read;

namespace Eldeza.Api.Model.Models;

/// <summary>
/// A level found in a repository: the product that holds it, its instance, its path and its placement.
/// </summary>
public sealed class EldezaLevelLocation
{
    /// <summary> The product (model) that holds the level. </summary>
    public CdsModelId? ContainerId { get; set; }

    /// <summary> The level's instance. </summary>
    public CdsAttachedInstanceIdReference? LevelInstanceId { get; set; }

    /// <summary> The path of nested instances down to the level, with the level's name. </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary> The level's placement, or null. </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }
}
