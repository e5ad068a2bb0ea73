/*
 * Assembly-level attribute, allowed once per assembly, that names an add-in and lists the types it
 * contributes and the types it depends on. Every constructor sets Name and both arrays, and
 * Dependencies is an empty array rather than null when no dependency is given.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AddInAttribute : ItemAttribute
{
    public Type[] Types { get; }
    public Type[] Dependencies { get; }

    public AddInAttribute(string name, Type type)
    {
        Name = name;
        Types = new[] { type };
        Dependencies = Array.Empty<Type>();
    }

    public AddInAttribute(string name, Type dependency, Type type)
    {
        Name = name;
        Types = new[] { type };
        Dependencies = new[] { dependency };
    }

    public AddInAttribute(string name, Type[] types)
    {
        Name = name;
        // The caller's array is stored without copying, so later changes to it show through Types.
        Types = types;
        Dependencies = Array.Empty<Type>();
    }
}
