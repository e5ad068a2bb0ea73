/*
 * Value-type key that names one data field within one family facade. Two keys are equal only when
 * both the facade id and the field id are equal, which lets it serve as a dictionary or set key.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;

namespace Eldeza.Cds.Core.Mapping;

public readonly struct FamilyFacadeFieldId : IEquatable<FamilyFacadeFieldId>
{
    public FamilyFacadeId FacadeId { get; }
    public DataValueFieldId DataFieldId { get; }

    public FamilyFacadeFieldId(FamilyFacadeId facadeId, DataValueFieldId dataFieldId)
    {
        // Only the field id is checked for null here. The facade id is stored as given.
        Guard.ThrowIf.Argument.IsNull(dataFieldId, nameof(dataFieldId));

        FacadeId = facadeId;
        DataFieldId = dataFieldId;
    }

    public bool Equals(FamilyFacadeFieldId other)
    {
        return FacadeId.Equals(other.FacadeId) && DataFieldId.Equals(other.DataFieldId);
    }

    public override bool Equals(object? obj)
    {
        if (obj is FamilyFacadeFieldId instanceId)
        {
            return Equals(instanceId);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // The multiply-and-XOR may overflow and is left to wrap. For example, facade hash 1 and
        // field hash 2 give (1 * 397) ^ 2 = 399, while the swapped pair gives (2 * 397) ^ 1 = 795,
        // so the order of the two parts changes the result.
        unchecked
        {
            return (FacadeId.GetHashCode() * 397) ^ DataFieldId.GetHashCode();
        }
    }

    [Localizable(false)]
    public override string ToString()
    {
        // Formats the key as "(facade: field)" from the two parts' own ToString output.
        return $"({FacadeId}: {DataFieldId})";
    }

    public static bool operator ==(FamilyFacadeFieldId left, FamilyFacadeFieldId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(FamilyFacadeFieldId left, FamilyFacadeFieldId right)
    {
        return !(left == right);
    }
}
