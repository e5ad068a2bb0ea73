namespace Prisarix.Acad;

/// <summary>
/// Numeric UGO type ids (<see cref="UgoTypeAttribute.Id"/>) of drawing objects that name their id
/// by a constant instead of a literal. Each value must stay unique among all UGO types.
/// </summary>
public static class Code
{
    /// <summary>
    /// Picture placed as equipment (obsolete object, kept for reading old drawings).
    /// </summary>
    public const int PictureEquipment = 2990;

    /// <summary>
    /// Lighting (shadow) body complex.
    /// </summary>
    public const int LightingShadow = 2991;

    /// <summary>
    /// Graphic node of a lighting (shadow) body.
    /// </summary>
    public const int LightingShadowObject = 2992;
}
