using System;

namespace Evos.Api.Model.Output;

/// <summary>
/// The value of an operation that returns nothing.
/// </summary>
public readonly struct Unit : IEquatable<Unit>
{
    /// <summary> The only value. </summary>
    public static Unit Value => default;

    /// <inheritdoc/>
    public bool Equals(Unit other) => true;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is Unit;

    /// <inheritdoc/>
    public override int GetHashCode() => 0;

    /// <inheritdoc/>
    public override string ToString() => "()";
}
