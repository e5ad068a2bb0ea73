namespace Evos.Api.Model;

/// <summary>
/// The property values of an exchange object that an exporter writes.
/// </summary>
public interface IExchangePropertyValues : IReadOnlyExchangePropertyValues
{
    /// <summary>
    /// Sets the value of the property of <paramref name="description"/>, replacing a value set before.
    /// </summary>
    void SetValue<T>(IExchangePropertyDescription<T> description, T value);

    /// <summary>
    /// Leaves the family <paramref name="familyDescription"/> out of the object: its values are removed and
    /// are not set again.
    /// </summary>
    void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription);
}
