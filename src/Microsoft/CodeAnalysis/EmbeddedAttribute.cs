/*
 * Marker attribute type with no members, declared in the analysis namespace.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    { }
}
