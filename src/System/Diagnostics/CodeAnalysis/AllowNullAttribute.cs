/*
 * Defines an empty, sealed marker attribute in the standard code-analysis namespace.
 */
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// Has no members or constructor arguments, so applying it only marks its target.
    /// </summary>
    public sealed class AllowNullAttribute : Attribute
    {
    }
}
