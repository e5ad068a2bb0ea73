using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace System.Diagnostics.CodeAnalysis;

/// <summary>
///     Specifies that a method that will never return under any circumstance.
/// </summary>
[PublicAPI]
public sealed class DoesNotReturnAttribute : Attribute
{
}
