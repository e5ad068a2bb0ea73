/*
 * Marker attribute type with no members, visible only inside this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    using global::System;

    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
