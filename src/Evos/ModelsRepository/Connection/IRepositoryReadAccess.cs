using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.Products;

namespace Evos.ModelsRepository.Connection;

/// <summary>
/// Reads the contents of an open models repository.
/// </summary>
public interface IRepositoryReadAccess
{
    /// <summary> The families every repository knows. </summary>
    IEnumerable<IFamilyDescription> FamilyDescriptions { get; }

    /// <summary> The families the repository's clients created. </summary>
    IEnumerable<IFamilyDescription> CustomFamilyDescriptions { get; }

    /// <summary> The types of the repository's objects and values. </summary>
    IEnumerable<ITypeDefinition> GetTypeDefinitions();

    /// <summary> The product <paramref name="modelId"/>; false when the repository has none. </summary>
    bool TryGetProduct(ModelId modelId, [NotNullWhen(true)] out IReadOnlyProduct? product);

    /// <summary> The family <paramref name="familyId"/>; false when the repository has none. </summary>
    bool TryGetFamily(FamilyId familyId, [NotNullWhen(true)] out IFamily? family);
}

/// <summary>
/// A read connection to an open models repository; dispose it to release the repository.
/// </summary>
public interface IRepositoryReadConnection : IRepositoryReadAccess, IDisposable
{
}
