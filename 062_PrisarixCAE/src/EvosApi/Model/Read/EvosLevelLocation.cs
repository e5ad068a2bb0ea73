using Evos.Api.Model.Identifiers;

namespace Evos.Api.Model.Read;

/// <summary>
/// A level found in the collaboration repository: where it sits in the product tree and which
/// product contains it.
/// </summary>
public sealed class EvosLevelLocation
{
    /// <summary>
    /// The names from the root product down to the level joined by " - ", with the level's name in
    /// parentheses, e.g. "House - Block A - Floor 1 (L1)".
    /// </summary>
    public string Path { get; set; }

    /// <summary>
    /// The root product that contains the level.
    /// </summary>
    public EvosModelId ContainerId { get; set; }

    /// <summary>
    /// The level instance.
    /// </summary>
    public EvosInstanceRef LevelInstanceId { get; set; }

    /// <summary>
    /// The level's placement, or null when it has none.
    /// </summary>
    public DtoTransformationMatrix TransformationMatrix { get; set; }

    /// <inheritdoc/>
    public override string ToString() => Path ?? string.Empty;
}
