using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// A property of a family attached to a repository object.
/// </summary>
public interface IPropertyInstance
{
    /// <summary> The family facade and field the property is of. </summary>
    FamilyFieldId FieldId { get; }

    /// <summary> The type of the property's values. </summary>
    Type ValueType { get; }
}

/// <summary>
/// A property of type <typeparamref name="T"/> of a family attached to a repository object.
/// </summary>
public interface IPropertyInstance<T> : IPropertyInstance
{
    /// <summary> Reads the property's value. </summary>
    PropertyEvaluation<T> Evaluate();

    /// <summary> Writes <paramref name="value"/> to the property. </summary>
    void SetValue(T value);
}
