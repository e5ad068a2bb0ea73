/*
 * Defines the operations a history transaction records; each one replays its change onto a
 * RepositoryState. The Apply methods share that state's maps: Objects keyed by RepositoryObjectId,
 * Families keyed by FamilyId, and Products keyed by model id. A product entry tracks its root
 * object and the families attached to that root. Replay order matters. An object must be created
 * before any operation that looks it up, and the root must be set before families attached to it
 * are listed in FamilyList. Deleting the root removes the product together with those listed
 * families. Old values serve only ToString; Apply writes just the new value.
 */
using System;
using System.Collections.Generic;
using Evos.ModelsRepository;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.Products;

namespace Evos.Collaboration.Core.Operations;

/// <summary>
/// One change of a repository's contents, as a transaction of its history keeps it.
/// </summary>
public abstract class Operation
{
    /// <summary> Makes the change in <paramref name="state"/>. </summary>
    internal abstract void Apply(RepositoryState state);

    /// <summary>
    /// Quotes non-null values for display: 5 becomes '5', an empty string shows as '', and null
    /// shows as the bare word null, so an empty string and null stay distinguishable.
    /// </summary>
    private protected static string Text(object? value) => value == null ? "null" : $"'{value}'";
}

/// <summary>
/// A new object of the type <see cref="DataType"/>; a new product when the type is a product.
/// </summary>
public sealed class NewInstanceOperation : Operation
{
    public NewInstanceOperation(RepositoryObjectId repositoryObjectId, Type dataType)
    {
        RepositoryObjectId = repositoryObjectId ?? throw new ArgumentNullException(nameof(repositoryObjectId));
        DataType = dataType ?? throw new ArgumentNullException(nameof(dataType));
    }

    public RepositoryObjectId RepositoryObjectId { get; }

    public Type DataType { get; }

    internal override void Apply(RepositoryState state)
    {
        // A product entry is made only once per model id, so a second object of the product type
        // in the same model reuses the existing ProductState.
        if (DataType == typeof(IReadOnlyProduct) && !state.Products.ContainsKey(RepositoryObjectId.ModelId))
        {
            state.Products.Add(RepositoryObjectId.ModelId, new ProductState(RepositoryObjectId.ModelId));
        }

        // Objects.Add is called even when the product entry already existed, so creating the same
        // object id twice is not skipped the way the product entry is.
        state.Objects.Add(RepositoryObjectId, new ObjectState(state, RepositoryObjectId, DataType));
    }

    public override string ToString() => $"New {DataType.Name} {RepositoryObjectId}";
}

/// <summary>
/// The object <see cref="RootObject"/> becomes the root of its model (the product itself).
/// </summary>
public sealed class SetRootObjectInModelOperation : Operation
{
    public SetRootObjectInModelOperation(RepositoryObjectId rootObject)
    {
        RootObject = rootObject ?? throw new ArgumentNullException(nameof(rootObject));
    }

    public RepositoryObjectId RootObject { get; }

    internal override void Apply(RepositoryState state)
    {
        state.GetObject(RootObject);
        // This lookup needs a product entry for the model, which exists only once an object of the
        // product type was created in it.
        state.Products[RootObject.ModelId].RootObject = RootObject;
    }

    public override string ToString() => $"Root of model {RootObject.ModelId} := {RootObject}";
}

/// <summary>
/// A family of <see cref="FamilyDescriptionName"/> attached to the object <see cref="OwnerId"/>.
/// </summary>
public sealed class AttachFamilyOperation : Operation
{
    private readonly IFamilyDescription _description;

    public AttachFamilyOperation(FamilyId familyId, RepositoryObjectId ownerId, IFamilyDescription description)
    {
        FamilyId = familyId ?? throw new ArgumentNullException(nameof(familyId));
        OwnerId = ownerId ?? throw new ArgumentNullException(nameof(ownerId));
        _description = description ?? throw new ArgumentNullException(nameof(description));
    }

    public FamilyId FamilyId { get; }

    public RepositoryObjectId OwnerId { get; }

    public string FamilyDescriptionName => _description.Name;

    internal override void Apply(RepositoryState state)
    {
        state.GetObject(OwnerId);
        var family = new FamilyState(FamilyId, OwnerId, _description);
        state.Families.Add(FamilyId, family);
        // The family joins FamilyList only when its owner is already the model's root. Families
        // attached to other objects, or attached before the root was set, are not listed and so
        // are not removed when the product is deleted.
        if (state.Products.TryGetValue(OwnerId.ModelId, out var product) && Equals(product.RootObject, OwnerId))
        {
            product.FamilyList.Add(family);
        }
    }

    public override string ToString() => $"Attach family '{FamilyDescriptionName}' {FamilyId} to {OwnerId}";
}

/// <summary>
/// A value written to a field of a family attached to an object.
/// </summary>
public sealed class InstanceValueOperation : Operation
{
    public InstanceValueOperation(FamilyFieldId fieldId, object? oldValue, object? newValue)
    {
        FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
        OldValue = oldValue;
        NewValue = newValue;
    }

    public FamilyFieldId FieldId { get; }

    public object? OldValue { get; }

    public object? NewValue { get; }

    internal override void Apply(RepositoryState state)
    {
        // The new value is written whatever the field held before, and a null is stored as null
        // rather than removing the field.
        state.GetFamily(FieldId.FamilyId).Values[FieldId.DataFieldId] = NewValue;
    }

    public override string ToString() => $"Family value {FieldId}: {Text(OldValue)} -> {Text(NewValue)}";
}

/// <summary>
/// A value written to a field of an object.
/// </summary>
public sealed class SetValueOperation : Operation
{
    public SetValueOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, object? oldValue, object? newValue)
    {
        ObjectId = objectId ?? throw new ArgumentNullException(nameof(objectId));
        FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
        OldValue = oldValue;
        NewValue = newValue;
    }

    public RepositoryObjectId ObjectId { get; }

    public DataValueFieldId FieldId { get; }

    public object? OldValue { get; }

    public object? NewValue { get; }

    internal override void Apply(RepositoryState state)
    {
        state.GetObject(ObjectId).Values[FieldId] = NewValue;
    }

    public override string ToString() => $"Value {ObjectId}.{FieldId}: {Text(OldValue)} -> {Text(NewValue)}";
}

/// <summary>
/// A reference to another object written to a field of an object.
/// </summary>
public sealed class SetReferenceIdOperation : Operation
{
    public SetReferenceIdOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, RepositoryObjectId? referenceId)
    {
        ObjectId = objectId ?? throw new ArgumentNullException(nameof(objectId));
        FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
        ReferenceId = referenceId;
    }

    public RepositoryObjectId ObjectId { get; }

    public DataValueFieldId FieldId { get; }

    public RepositoryObjectId? ReferenceId { get; }

    internal override void Apply(RepositoryState state)
    {
        // A null ReferenceId clears the reference by storing null in the same Values map that
        // plain values use.
        state.GetObject(ObjectId).Values[FieldId] = ReferenceId;
    }

    public override string ToString() => $"Reference {ObjectId}.{FieldId} := {Text(ReferenceId)}";
}

/// <summary>
/// An element added to (or removed from) a collection field of an object.
/// </summary>
public sealed class CollectionElementOperation : Operation
{
    public CollectionElementOperation(RepositoryObjectId collectionOwnerId, DataValueFieldId collectionFieldId,
        RepositoryObjectId elementId, bool isRemoved)
    {
        CollectionOwnerId = collectionOwnerId ?? throw new ArgumentNullException(nameof(collectionOwnerId));
        CollectionFieldId = collectionFieldId ?? throw new ArgumentNullException(nameof(collectionFieldId));
        ElementId = elementId ?? throw new ArgumentNullException(nameof(elementId));
        IsRemoved = isRemoved;
    }

    public RepositoryObjectId CollectionOwnerId { get; }

    public DataValueFieldId CollectionFieldId { get; }

    public RepositoryObjectId ElementId { get; }

    public bool IsRemoved { get; }

    internal override void Apply(RepositoryState state)
    {
        var owner = state.GetObject(CollectionOwnerId);
        if (!owner.Collections.TryGetValue(CollectionFieldId, out var elements))
        {
            // The list is made on first use of the field, so if the first operation on a field is
            // a removal, an empty list is left behind.
            owner.Collections[CollectionFieldId] = elements = new List<RepositoryObjectId>();
        }

        if (IsRemoved)
        {
            // List.Remove drops only the first matching element and does nothing when the element
            // is absent; an element added twice needs two removals.
            elements.Remove(ElementId);
        }
        else
        {
            // Adding does not check for duplicates.
            elements.Add(ElementId);
        }
    }

    public override string ToString() => $"{(IsRemoved ? "Remove" : "Add")} {ElementId} {(IsRemoved ? "from" : "to")} {CollectionOwnerId}.{CollectionFieldId}";
}

/// <summary>
/// An entry written to (or, with a null value, removed from) a dictionary field of an object.
/// </summary>
public sealed class DictionaryElementOperation : Operation
{
    public DictionaryElementOperation(RepositoryObjectId dictionaryOwnerId, DataValueFieldId fieldId, string key, object? value)
    {
        DictionaryOwnerId = dictionaryOwnerId ?? throw new ArgumentNullException(nameof(dictionaryOwnerId));
        FieldId = fieldId ?? throw new ArgumentNullException(nameof(fieldId));
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Value = value;
    }

    public RepositoryObjectId DictionaryOwnerId { get; }

    public DataValueFieldId FieldId { get; }

    public string Key { get; }

    public object? Value { get; }

    internal override void Apply(RepositoryState state)
    {
        var owner = state.GetObject(DictionaryOwnerId);
        if (!owner.Dictionaries.TryGetValue(FieldId, out var entries))
        {
            owner.Dictionaries[FieldId] = entries = new Dictionary<string, object?>();
        }

        // A null value means removal, so a dictionary field never ends up holding a null entry.
        if (Value == null)
        {
            entries.Remove(Key);
        }
        else
        {
            entries[Key] = Value;
        }
    }

    public override string ToString() => $"Entry {DictionaryOwnerId}.{FieldId}[{Key}] := {Text(Value)}";
}

/// <summary>
/// An object removed; removing the root object of a model removes the product with its families.
/// </summary>
public sealed class DeleteInstanceOperation : Operation
{
    public DeleteInstanceOperation(RepositoryObjectId objectId)
    {
        ObjectId = objectId ?? throw new ArgumentNullException(nameof(objectId));
    }

    public RepositoryObjectId ObjectId { get; }

    internal override void Apply(RepositoryState state)
    {
        state.GetObject(ObjectId);
        state.Objects.Remove(ObjectId);
        // Deleting an object that is not the root leaves its product untouched. Deleting the root
        // removes the product and the families in its FamilyList, while families attached to other
        // objects stay in state.Families.
        if (state.Products.TryGetValue(ObjectId.ModelId, out var product) && Equals(product.RootObject, ObjectId))
        {
            foreach (var family in product.FamilyList)
            {
                state.Families.Remove(family.Id);
            }

            state.Products.Remove(ObjectId.ModelId);
        }
    }

    public override string ToString() => $"Delete {ObjectId}";
}
