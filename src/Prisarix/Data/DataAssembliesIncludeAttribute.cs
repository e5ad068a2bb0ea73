/*
 * Assembly-level attribute that lists types in TypesForAssembly; only one is allowed per assembly.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public class DataAssembliesIncludeAttribute : ItemAttribute
{
    public Type[] TypesForAssembly { get; set; }
}
