/*
 * Class marker that makes an attribute type an index key.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class DependencyTypeAttribute : Attribute
    {
    }
}
