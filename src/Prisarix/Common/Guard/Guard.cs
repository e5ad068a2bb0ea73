using System;

namespace Prisarix.Common.Guard
{
    /// <summary>
    /// The guard clauses reached as <c>Guard.ThrowIf</c> through an alias of this class or its static import.
    /// </summary>
    public static class Guard
    {
        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf"/>
        public abstract class ThrowIf : global::Prisarix.Guard.ThrowIf
        {
            private ThrowIf()
            {
            }
        }

        /// <summary>
        /// Marks a parameter that the method checks against null.
        /// </summary>
        [AttributeUsage(AttributeTargets.Parameter)]
        public sealed class NotNullAttribute : Attribute
        {
        }
    }
}
