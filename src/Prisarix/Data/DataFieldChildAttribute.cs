/*
 * Property attribute that holds a relation type, a relation field name and two flags; only one is
 * allowed per property.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class DataFieldChildAttribute : PropertyAttribute
{
    public Type RelationType { get; set; }
    public string RelationField { get; set; }
    public bool IsPrivateRef { get; set; }
    public bool IsOrdered { get; set; }
}
