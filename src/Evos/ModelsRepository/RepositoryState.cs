using System;
using System.Collections.Generic;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.Products;

namespace Evos.ModelsRepository;

/// <summary>
/// The contents of an <see cref="InMemoryModelsRepository"/>: products, their objects and their
/// families. The operations of the repository's transactions make it and change it.
/// </summary>
internal sealed class RepositoryState
{
    public Dictionary<ModelId, ProductState> Products { get; } = new();

    public Dictionary<RepositoryObjectId, ObjectState> Objects { get; } = new();

    public Dictionary<FamilyId, FamilyState> Families { get; } = new();

    public ObjectState GetObject(RepositoryObjectId id) =>
        Objects.TryGetValue(id, out var found) ? found : throw new InvalidOperationException($"The repository has no object {id}.");

    public FamilyState GetFamily(FamilyId id) =>
        Families.TryGetValue(id, out var found) ? found : throw new InvalidOperationException($"The repository has no family {id}.");
}

/// <summary>
/// A product of the repository: its model id, its root object and its families.
/// </summary>
internal sealed class ProductState : IReadOnlyProduct
{
    public ProductState(ModelId modelId)
    {
        ModelId = modelId;
    }

    public ModelId ModelId { get; }

    public RepositoryObjectId? RootObject { get; set; }

    public List<FamilyState> FamilyList { get; } = new();

    public IEnumerable<IFamily> Families => FamilyList;

    public override string ToString() => $"Product {ModelId}";
}

/// <summary>
/// An object of a product's model with its values, collections and dictionaries by field.
/// </summary>
internal sealed class ObjectState : IReadOnlyProductInstance
{
    private readonly RepositoryState _state;

    public ObjectState(RepositoryState state, RepositoryObjectId id, Type dataType)
    {
        _state = state;
        Id = id;
        DataType = dataType;
    }

    public RepositoryObjectId Id { get; }

    public Type DataType { get; }

    public Dictionary<DataValueFieldId, object?> Values { get; } = new();

    public Dictionary<DataValueFieldId, List<RepositoryObjectId>> Collections { get; } = new();

    public Dictionary<DataValueFieldId, Dictionary<string, object?>> Dictionaries { get; } = new();

    public IReadOnlyProduct Owner => _state.Products[Id.ModelId];

    public override string ToString() => $"{DataType.Name} {Id}";
}

/// <summary>
/// A family attached to an object, with its values by field.
/// </summary>
internal sealed class FamilyState : IFamily
{
    public FamilyState(FamilyId id, RepositoryObjectId ownerId, IFamilyDescription description)
    {
        Id = id;
        OwnerId = ownerId;
        FamilyDescription = description;
    }

    public FamilyId Id { get; }

    public RepositoryObjectId OwnerId { get; }

    public IFamilyDescription FamilyDescription { get; }

    public Dictionary<DataValueFieldId, object?> Values { get; } = new();

    public object? GetValue(DataValueFieldId fieldId) => Values.TryGetValue(fieldId, out var value) ? value : null;

    public override string ToString() => $"{FamilyDescription.Name} {Id}";
}
