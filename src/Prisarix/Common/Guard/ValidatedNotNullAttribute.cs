using System;

namespace Prisarix.Common.Guard
{
    /// <summary>
    /// Tells code analysis that the method checks the parameter for null (through the guard), so
    /// the parameter counts as validated after the call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
