using Evos.ModelsRepository.DataProvider;

namespace Evos.ModelsRepository.ObjectsProperties;

/// <summary>
/// The description of a property of a repository family.
/// </summary>
public interface IPropertyDescription
{
    /// <summary> The field the property's values are kept in. </summary>
    DataValueFieldId PropertyId { get; }

    /// <summary> The property's name as users read it. </summary>
    string Name { get; }
}
