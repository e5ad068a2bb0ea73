using System;

namespace Evos.ModelsRepository.DataProvider;

/// <summary>
/// The definition of a type of the repository's objects and values.
/// </summary>
public interface ITypeDefinition
{
    /// <summary> The .NET type. </summary>
    Type ValueType { get; }

    /// <summary> The type's name as users read it. </summary>
    string LocalizedName { get; }
}
