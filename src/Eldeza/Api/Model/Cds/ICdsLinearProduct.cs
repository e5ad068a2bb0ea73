namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A linear product: a graphic product repeated along a length.
/// </summary>
public interface ICdsLinearProduct : ICdsProduct
{
    /// <summary> The product repeated along the length. </summary>
    ICdsProduct GraphicProduct { get; }

    CdsLength Length { get; }
}
