using System;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A property value of a CDS product or product instance.
/// </summary>
public interface ICdsPropertyValue
{
    /// <summary> The description of the property the value is of. </summary>
    ICdsPropertyDescription Description { get; }

    /// <summary> The type of the value. </summary>
    Type ValueType { get; }

    /// <summary> The value. </summary>
    object Value { get; }
}

/// <summary>
/// A property value of type <typeparamref name="T"/>.
/// </summary>
public interface ICdsPropertyValue<out T> : ICdsPropertyValue
{
    /// <summary> The value. </summary>
    new T Value { get; }
}
