using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Collaboration.Core.Operations;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.PredefinedFamilies;
using Evos.ModelsRepository.Products;

namespace Evos.ModelsRepository;

/// <summary>
/// Writes to an <see cref="InMemoryModelsRepository"/> within one transaction: every change is made
/// as an operation, applied at once and kept for the transaction.
/// </summary>
public sealed class InMemoryRepositoryWriter
{
    private readonly RepositoryState _state;
    private readonly List<Operation> _operations = new();

    internal InMemoryRepositoryWriter(RepositoryState state)
    {
        _state = state;
    }

    internal IReadOnlyList<Operation> Operations => _operations;

    /// <summary> The products of the repository. </summary>
    public IEnumerable<IReadOnlyProduct> Products => _state.Products.Values.ToList();

    /// <summary> True when the repository has the object <paramref name="objectId"/>. </summary>
    public bool Contains(RepositoryObjectId objectId) => _state.Objects.ContainsKey(objectId);

    /// <summary> The value of the field <paramref name="fieldId"/> of an object, or null. </summary>
    public object? GetValue(RepositoryObjectId objectId, DataValueFieldId fieldId) =>
        _state.GetObject(objectId).Values.TryGetValue(fieldId, out var value) ? value : null;

    /// <summary> The elements of the collection field <paramref name="fieldId"/> of an object. </summary>
    public IReadOnlyList<RepositoryObjectId> GetElements(RepositoryObjectId ownerId, DataValueFieldId fieldId) =>
        _state.GetObject(ownerId).Collections.TryGetValue(fieldId, out var elements) ? elements.ToList() : new List<RepositoryObjectId>();

    /// <summary> The root object of the product <paramref name="modelId"/>, or null when there is no such product. </summary>
    public RepositoryObjectId? GetRootObject(ModelId modelId) =>
        _state.Products.TryGetValue(modelId, out var product) ? product.RootObject : null;

    /// <summary> Creates the product <paramref name="modelId"/> named <paramref name="name"/>; returns its root object. </summary>
    public RepositoryObjectId NewProduct(ModelId modelId, string name)
    {
        if (_state.Products.ContainsKey(modelId))
        {
            throw new InvalidOperationException($"The repository already has the product {modelId}.");
        }

        var root = new RepositoryObjectId(modelId, modelId.Value);
        Apply(new NewInstanceOperation(root, typeof(IReadOnlyProduct)));
        Apply(new SetRootObjectInModelOperation(root));
        var nameFamily = new FamilyId(new RepositoryObjectId(modelId, Guid.NewGuid()));
        Apply(new AttachFamilyOperation(nameFamily, root, PredefinedFamilyDescriptions.ProductName));
        Apply(new InstanceValueOperation(new FamilyFieldId(nameFamily, PredefinedFamilyDescriptions.ProductNameField), null, name));
        return root;
    }

    /// <summary> Renames the product <paramref name="modelId"/>; nothing is written when the name is the same. </summary>
    public void SetProductName(ModelId modelId, string name)
    {
        var family = _state.Products[modelId].FamilyList.First(f => ReferenceEquals(f.FamilyDescription, PredefinedFamilyDescriptions.ProductName));
        var old = family.GetValue(PredefinedFamilyDescriptions.ProductNameField);
        if (!Equals(old, name))
        {
            Apply(new InstanceValueOperation(new FamilyFieldId(family.Id, PredefinedFamilyDescriptions.ProductNameField), old, name));
        }
    }

    /// <summary>
    /// Creates an object of the type <paramref name="dataType"/> and adds it to the collection field
    /// <paramref name="collectionFieldId"/> of <paramref name="ownerId"/>, in the owner's model.
    /// </summary>
    public RepositoryObjectId NewElement(RepositoryObjectId ownerId, DataValueFieldId collectionFieldId, Guid objectId, Type dataType)
    {
        _state.GetObject(ownerId);
        var id = new RepositoryObjectId(ownerId.ModelId, objectId);
        Apply(new NewInstanceOperation(id, dataType));
        Apply(new CollectionElementOperation(ownerId, collectionFieldId, id, isRemoved: false));
        return id;
    }

    /// <summary> Writes <paramref name="value"/> to a field of an object; nothing is written when the value is the same. </summary>
    public void SetValue(RepositoryObjectId objectId, DataValueFieldId fieldId, object? value)
    {
        var old = GetValue(objectId, fieldId);
        if (!Equals(old, value))
        {
            Apply(new SetValueOperation(objectId, fieldId, old, value));
        }
    }

    /// <summary>
    /// Removes <paramref name="elementId"/> from the collection field of <paramref name="ownerId"/>
    /// and deletes it with the elements of its own collections.
    /// </summary>
    public void RemoveElement(RepositoryObjectId ownerId, DataValueFieldId collectionFieldId, RepositoryObjectId elementId)
    {
        Apply(new CollectionElementOperation(ownerId, collectionFieldId, elementId, isRemoved: true));
        Delete(elementId);
    }

    /// <summary> Deletes the product <paramref name="modelId"/> with all its objects. </summary>
    public void RemoveProduct(ModelId modelId)
    {
        var root = _state.Products[modelId].RootObject;
        if (root != null)
        {
            Delete(root);
        }
    }

    private void Delete(RepositoryObjectId objectId)
    {
        foreach (var elements in _state.GetObject(objectId).Collections.Values.ToList())
        {
            foreach (var element in elements.ToList())
            {
                if (_state.Objects.ContainsKey(element))
                {
                    Delete(element);
                }
            }
        }

        Apply(new DeleteInstanceOperation(objectId));
    }

    private void Apply(Operation operation)
    {
        operation.Apply(_state);
        _operations.Add(operation);
    }
}
