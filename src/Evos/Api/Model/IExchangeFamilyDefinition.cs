namespace Evos.Api.Model;

/// <summary>
/// A predefined family of the exchange model, defined with its properties.
/// </summary>
public interface IExchangeFamilyDefinition
{
    /// <summary>
    /// The description of the family.
    /// </summary>
    IExchangeFamilyDescription Description { get; }
}
