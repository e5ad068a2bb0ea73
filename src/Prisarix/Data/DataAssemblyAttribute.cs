/*
 * Assembly-level marker attribute with no members; only one is allowed per assembly.
 */
using System;
using Prisarix.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public class DataAssemblyAttribute : ItemAttribute
{
}
