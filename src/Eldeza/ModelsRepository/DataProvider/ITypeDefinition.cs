using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The definition of a value type that repository properties can hold.
/// </summary>
public interface ITypeDefinition
{
    /// <summary> The id the property descriptions refer to the type by. </summary>
    Guid TypeDefinitionId { get; }

    /// <summary> The .NET type of the values. </summary>
    Type ValueType { get; }
}

/// <summary>
/// The value types a concurrent repository knows, found by their .NET type.
/// </summary>
public interface IConcurrentTypeDefinitionSchema
{
    /// <summary> The definition of <paramref name="valueType"/>; false when the repository does not know the type. </summary>
    bool TryGetTypeDefinition(Type valueType, [NotNullWhen(true)] out ITypeDefinition typeDefinition);
}
