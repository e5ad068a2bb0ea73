/*
 * An attribute for an enum type or one of its fields that carries a replacement display name in
 * NewName.
 */
using System;

namespace Prisarix.Platform.EnumUtils
{
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public sealed class DocEnumDisplayNameAttribute : Attribute
    {
        public string NewName { get; set; }
    }
}
