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

    /// <summary> True when an instance may unlock the product's value of this property to set its own. </summary>
    bool IsUnlockEditable { get; }

    /// <summary> True when the value is unlocked. </summary>
    bool IsUnlocked { get; }

    /// <summary> Unlocks (or locks again) the value. </summary>
    void SetUnlock(bool unlocked);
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
