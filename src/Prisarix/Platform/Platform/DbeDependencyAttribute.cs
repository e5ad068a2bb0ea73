/*
 * Marks classes that DbeDependencyFilter keeps only without a detected CAD platform.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DbeDependencyAttribute : Attribute
    {
    }
}
