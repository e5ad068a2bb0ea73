/*
 * Marks classes that TypeCollector instantiates to gather extra registrations.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomRegistratorAttribute : Attribute
    {
    }
}
