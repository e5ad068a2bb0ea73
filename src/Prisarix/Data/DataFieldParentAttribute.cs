/*
 * Property attribute that holds a relation type plus private-reference, filter and main-image
 * flags; only one is allowed per property.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class DataFieldParentAttribute : PropertyAttribute
{
    public Type RelationType { get; set; }
    public bool IsPrivateRef { get; set; }
    public bool AllowFilter { get; set; }
    public bool MainImage { get; set; }
}
