using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Looks through the assemblies loaded in an application domain.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The types of every assembly loaded in the domain; an assembly whose types cannot all be loaded gives those it can.
        /// </summary>
        public static IEnumerable<Type> GetTypes(this AppDomain domain)
        {
            if (domain == null)
                throw new ArgumentNullException(nameof(domain));
            return domain.GetAssemblies().Where(assembly => !assembly.IsDynamic).SelectMany(LoadableTypes);
        }

        /// <summary>
        /// The types of the loaded assemblies that carry the attribute <paramref name="attributeType"/> (inherited ones too).
        /// </summary>
        public static List<Type> LoadTypesWithAttribute(this AppDomain domain, Type attributeType)
        {
            if (attributeType == null)
                throw new ArgumentNullException(nameof(attributeType));
            return domain.GetTypes().Where(type => type.IsDefined(attributeType, true)).ToList();
        }

        /// <summary>
        /// Each type of the loaded assemblies that carries <typeparamref name="TAttribute"/>, with that attribute.
        /// </summary>
        public static Dictionary<Type, TAttribute> GetAttributesByTypes<TAttribute>(this AppDomain domain)
            where TAttribute : Attribute
        {
            var attributes = new Dictionary<Type, TAttribute>();
            foreach (var type in domain.GetTypes())
            {
                var attribute = type.GetCustomAttribute<TAttribute>(true);
                if (attribute != null)
                    attributes[type] = attribute;
            }

            return attributes;
        }

        /// <summary>
        /// The folder the assembly was loaded from.
        /// </summary>
        public static string GetDirectory(this Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException(nameof(assembly));
            return Path.GetDirectoryName(assembly.Location);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(type => type != null);
            }
        }
    }
}
