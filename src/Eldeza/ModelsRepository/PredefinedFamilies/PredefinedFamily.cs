using System;
using System.Linq.Expressions;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// A predefined family (name, level, system ...) attached to a product or an instance, read through
/// its facade <typeparamref name="T"/>. The repository engine supplies the implementation.
/// </summary>
public abstract class PredefinedFamily<T>
    where T : class
{
    /// <summary> The family's values as the facade. </summary>
    public abstract T Facade();

    /// <summary> The family for writing its values. </summary>
    public abstract EditablePredefinedFamily<T> AsEditable();
}

/// <summary>
/// A predefined family whose values are written. The repository engine supplies the implementation.
/// </summary>
public abstract class EditablePredefinedFamily<T>
    where T : class
{
    /// <summary> Writes <paramref name="value"/> to the facade's property that <paramref name="property"/> names. </summary>
    public abstract void SetProperty<TValue>(Expression<Func<T, TValue>> property, TValue value);
}
