using System;

namespace Eldeza.Collaboration.VCS;

/// <summary>
/// The identifier of a commit of a repository's history.
/// </summary>
public sealed class CommitId : IEquatable<CommitId>
{
    public CommitId(Guid value)
    {
        Value = value;
    }

    public Guid Value { get; }

    public bool Equals(CommitId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as CommitId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}

/// <summary>
/// The identifier of a branch of a repository's history.
/// </summary>
public sealed class BranchId : IEquatable<BranchId>
{
    public BranchId(Guid value)
    {
        Value = value;
    }

    public Guid Value { get; }

    public bool Equals(BranchId? other) => other is not null && Value.Equals(other.Value);

    public override bool Equals(object? obj) => Equals(obj as BranchId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();

    public static bool operator ==(BranchId? left, BranchId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(BranchId? left, BranchId? right) => !(left == right);
}
