namespace Evos.ModelsRepository.BasicData;

/// <summary>
/// What a product of the repository stands for.
/// </summary>
public enum ProductKind
{
    /// <summary> A general product. </summary>
    General,

    /// <summary> A product that is only a piece of graphics of another product. </summary>
    Geometry,

    /// <summary> A standalone product of its own (not a part of another). </summary>
    Самостоятельное,
}
