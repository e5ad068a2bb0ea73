namespace Evos.Api.Model;

/// <summary>
/// A family of the exchange model: a named group of property descriptions.
/// </summary>
public interface IExchangeFamilyDescription
{
    /// <summary>
    /// The name of the family.
    /// </summary>
    string Name { get; }
}
