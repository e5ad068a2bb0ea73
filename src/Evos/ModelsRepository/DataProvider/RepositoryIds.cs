using System;

namespace Evos.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of a model (a product) in the models repository.
/// </summary>
public sealed class ModelId : IEquatable<ModelId>
{
    public ModelId(Guid value)
    {
        Value = value;
    }

    /// <summary> The identifier's value. </summary>
    public Guid Value { get; }

    public bool Equals(ModelId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as ModelId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}

/// <summary>
/// The identifier of an object of the repository: the model that holds it and the object inside the
/// model. Its text is "(model: object)".
/// </summary>
public sealed class RepositoryObjectId : IEquatable<RepositoryObjectId>
{
    public RepositoryObjectId(ModelId modelId, Guid objectId)
    {
        ModelId = modelId ?? throw new ArgumentNullException(nameof(modelId));
        ObjectId = objectId;
    }

    /// <summary> The model that holds the object. </summary>
    public ModelId ModelId { get; }

    /// <summary> The object inside the model. </summary>
    public Guid ObjectId { get; }

    public bool Equals(RepositoryObjectId? other) => other is not null && ModelId.Equals(other.ModelId) && ObjectId.Equals(other.ObjectId);

    public override bool Equals(object? obj) => Equals(obj as RepositoryObjectId);

    public override int GetHashCode() => (ModelId.GetHashCode() * 397) ^ ObjectId.GetHashCode();

    public override string ToString() => $"({ModelId}: {ObjectId})";
}

/// <summary>
/// The identifier of a family attached to an object: the family's own object.
/// </summary>
public sealed class FamilyId : IEquatable<FamilyId>
{
    public FamilyId(RepositoryObjectId topObjectId)
    {
        TopObjectId = topObjectId ?? throw new ArgumentNullException(nameof(topObjectId));
    }

    /// <summary> The family's object. </summary>
    public RepositoryObjectId TopObjectId { get; }

    public bool Equals(FamilyId? other) => other is not null && TopObjectId.Equals(other.TopObjectId);

    public override bool Equals(object? obj) => Equals(obj as FamilyId);

    public override int GetHashCode() => TopObjectId.GetHashCode();

    public override string ToString() => TopObjectId.ToString();
}

/// <summary>
/// The identifier of a data value field (a property) of a repository object or family.
/// </summary>
public sealed class DataValueFieldId : IEquatable<DataValueFieldId>
{
    public DataValueFieldId(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException("The field identifier must not be empty.", nameof(value));
        }

        Value = value;
    }

    public string Value { get; }

    public bool Equals(DataValueFieldId? other) => other is not null && string.Equals(Value, other.Value, StringComparison.Ordinal);

    public override bool Equals(object? obj) => Equals(obj as DataValueFieldId);

    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    public override string ToString() => Value;
}

/// <summary>
/// A field of a family attached to an object: the family and the data value field. Its text is
/// "(family: field)".
/// </summary>
public sealed class FamilyFieldId : IEquatable<FamilyFieldId>
{
    public FamilyFieldId(FamilyId familyId, DataValueFieldId dataFieldId)
    {
        FamilyId = familyId ?? throw new ArgumentNullException(nameof(familyId));
        DataFieldId = dataFieldId ?? throw new ArgumentNullException(nameof(dataFieldId));
    }

    public FamilyId FamilyId { get; }

    public DataValueFieldId DataFieldId { get; }

    public bool Equals(FamilyFieldId? other) => other is not null && FamilyId.Equals(other.FamilyId) && DataFieldId.Equals(other.DataFieldId);

    public override bool Equals(object? obj) => Equals(obj as FamilyFieldId);

    public override int GetHashCode() => (FamilyId.GetHashCode() * 397) ^ DataFieldId.GetHashCode();

    public override string ToString() => $"({FamilyId.TopObjectId.ObjectId}: {DataFieldId})";
}
