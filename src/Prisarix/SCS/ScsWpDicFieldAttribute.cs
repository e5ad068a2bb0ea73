/*
 * Marks a field or property as a column of the workplace dictionary table.
 */
using Prisarix.Reflection;
using System;

namespace Prisarix.SCS
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ScsWpDicFieldAttribute : ItemAttribute { }
}
