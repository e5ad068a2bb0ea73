using System;
using System.Collections.Generic;

namespace Prisarix.Platform.Platform
{
    /// <summary>
    /// Type checks the container's registration code makes.
    /// </summary>
    internal static class AutofacTypeExtensions
    {
        /// <summary>
        /// True for the generic collection interfaces through which a constructor asks for all implementations of
        /// a service: <see cref="IEnumerable{T}"/>, <see cref="ICollection{T}"/>, <see cref="IList{T}"/>,
        /// <see cref="IReadOnlyCollection{T}"/> and <see cref="IReadOnlyList{T}"/>. Arrays and other types are false.
        /// </summary>
        public static bool IsGenericEnumerableInterfaceType(this Type type)
        {
            if (type == null || !type.IsInterface || !type.IsGenericType)
            {
                return false;
            }

            Type definition = type.GetGenericTypeDefinition();
            return definition == typeof(IEnumerable<>)
                   || definition == typeof(ICollection<>)
                   || definition == typeof(IList<>)
                   || definition == typeof(IReadOnlyCollection<>)
                   || definition == typeof(IReadOnlyList<>);
        }
    }
}
