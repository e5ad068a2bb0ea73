using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace System.Diagnostics.CodeAnalysis;

/// <summary>
///     Specifies that when a method returns the specified value, the parameter may be null even if the corresponding type disallows it.
/// </summary>
public sealed class MaybeNullWhenAttribute : Attribute
{
    /// <summary>
    ///     Gets the return value condition.
    /// </summary>
    [UsedImplicitly]
    private readonly bool _returnValue;

    /// <summary>
    ///     Initializes the attribute with the specified return value condition.
    /// </summary>
    /// <param name="returnValue">The return value condition.</param>
    public MaybeNullWhenAttribute(bool returnValue)
    {
        // Kept only so the constructor argument is stored; analyzers read the value from the
        // attribute usage, so nothing in this class reads it.
        _returnValue = returnValue;
    }
}
