using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The identifier of a field of a family facade: the facade and the data value field.
/// </summary>
public readonly struct FamilyFieldId : IEquatable<FamilyFieldId>
{
    public FamilyFieldId(FamilyFacadeId facadeId, DataValueFieldId dataFieldId)
    {
        FacadeId = facadeId;
        DataFieldId = dataFieldId ?? throw new ArgumentNullException(nameof(dataFieldId));
    }

    public FamilyFacadeId FacadeId { get; }

    public DataValueFieldId DataFieldId { get; }

    public bool Equals(FamilyFieldId other) => FacadeId.Equals(other.FacadeId) && Equals(DataFieldId, other.DataFieldId);

    public override bool Equals(object? obj) => obj is FamilyFieldId other && Equals(other);

    public override int GetHashCode() => (FacadeId.GetHashCode() * 397) ^ (DataFieldId?.GetHashCode() ?? 0);

    public override string ToString() => $"({FacadeId}: {DataFieldId})";
}
