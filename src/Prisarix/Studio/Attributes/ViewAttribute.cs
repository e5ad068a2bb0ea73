/*
 * Repeatable class attribute for views, listing the document types a view serves.
 */
using System;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ViewAttribute : ItemAttribute
{
    /// <summary>
    /// Only this constructor sets Category to "Views"; the typed constructors below set
    /// DocumentTypes and leave Category as inherited.
    /// </summary>
    public ViewAttribute() => Category = "Views";

    /// <summary>
    /// Wraps the single type in a one-element array.
    /// </summary>
    public ViewAttribute(Type type) : this(new[] { type }) { }

    public ViewAttribute(Type[] types) => DocumentTypes = types;

    public Type[] DocumentTypes { get; set; }
}
