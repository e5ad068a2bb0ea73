/*
 * Property attribute that holds a relation type and an IsOrdered flag; only one is allowed per
 * property.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class DataFieldListAttribute : PropertyAttribute
{
    public Type RelationType { get; set; }
    public bool IsOrdered { get; set; }
}
