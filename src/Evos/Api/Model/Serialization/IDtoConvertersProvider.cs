using System;

namespace Evos.Api.Model.Serialization;

/// <summary>
/// Gives the DTO converter of a value type.
/// </summary>
public interface IDtoConvertersProvider
{
    /// <summary> The converter of values of <paramref name="type"/>, or null when the type has none. </summary>
    IDtoConverter GetDtoConverter(Type type);
}
