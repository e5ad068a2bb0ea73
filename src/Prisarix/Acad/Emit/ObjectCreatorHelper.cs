/*
 * Answers whether a type can be built by Creator and finds its constructor taking only an
 * IAcadNet.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.Acad.Emit {
    public static class ObjectCreatorHelper {
        internal static ConstructorInfo GetNetConstructor(Type type) {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return FindNetConstructor(type.GetConstructors());
        }

        /// <summary>
        /// Interfaces, abstract types and open generics are rejected, and a public net constructor
        /// is enough. An IAcadObject without one is rejected; any other type must be a value type
        /// or have a public parameterless constructor.
        /// </summary>
        public static bool CanCreate(Type type) {
            if (type == null || type.IsInterface || type.IsAbstract || type.IsGenericTypeDefinition) {
                return false;
            }
            ConstructorInfo[] constructors = type.GetConstructors();
            if (FindNetConstructor(constructors) != null) {
                return true;
            }
            if (typeof(IAcadObject).IsAssignableFrom(type)) {
                return false;
            }
            return type.IsValueType || HasParameterlessConstructor(constructors);
        }

        /// <summary>
        /// Only public instance constructors are searched, since GetConstructors() without flags
        /// returns just those.
        /// </summary>
        private static ConstructorInfo FindNetConstructor(ConstructorInfo[] constructors) {
            return constructors.FirstOrDefault(IsNetConstructor);
        }

        private static bool IsNetConstructor(ConstructorInfo constructor) {
            ParameterInfo[] parameters = constructor.GetParameters();
            return parameters.Length == 1 && parameters[0].ParameterType == typeof(IAcadNet);
        }

        private static bool HasParameterlessConstructor(ConstructorInfo[] constructors) {
            return constructors.Any(constructor => constructor.GetParameters().Length == 0);
        }
    }
}
