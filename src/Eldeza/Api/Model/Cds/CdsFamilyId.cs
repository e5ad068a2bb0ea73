using System;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// The identifier of a CDS family (a catalogue family description).
/// </summary>
public readonly struct CdsFamilyId : IEquatable<CdsFamilyId>
{
    private readonly Guid _value;

    public CdsFamilyId(Guid value)
    {
        _value = value;
    }

    public Guid ToGuid() => _value;

    public bool Equals(CdsFamilyId other) => _value.Equals(other._value);

    public override bool Equals(object? obj) => obj is CdsFamilyId other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public override string ToString() => _value.ToString();

    public static bool operator ==(CdsFamilyId left, CdsFamilyId right) => left.Equals(right);

    public static bool operator !=(CdsFamilyId left, CdsFamilyId right) => !left.Equals(right);
}
