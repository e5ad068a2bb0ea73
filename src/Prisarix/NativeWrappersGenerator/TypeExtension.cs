using System;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// The extension for the Type class.
    /// </summary>
    public static class TypeExtension
    {
        /// <summary>
        /// Returns a <see cref="MethodInfo"/> by the specific method name. If not found, throws an exception.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="name">The name of the method.</param>
        public static MethodInfo GetNotNullMethodInfo(this Type type, string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            // GetMethod finds public members only and throws when the name is overloaded, so the
            // name must be unique among public methods.
            var methodInfo = type.GetMethod(name);
            Guard.ThrowIf.Variable.IsNull(methodInfo, nameof(methodInfo));
            return methodInfo;
        }
    }
}
