/*
 * A marker attribute with no data, usable on properties and fields.
 */
using System;

namespace Prisarix.Platform.EnumUtils
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EnableDocEnumDisplayNameAttribute : Attribute
    {
    }
}
