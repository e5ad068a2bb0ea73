/*
 * Scope tag type: classes marked with it live in scopes begun with this type.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PerProjectScopeComponentAttribute : ScopeComponentAttribute
    {
    }
}
