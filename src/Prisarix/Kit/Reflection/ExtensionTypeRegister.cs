using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Register of the extension types: classes marked <see cref="ObjectExtensionAttribute"/> that
    /// add data and properties to objects of another type. An extension installed for a type
    /// applies to the types derived from it too; the objects hand out their extension values
    /// through <see cref="IExtensionableObject"/>.
    /// </summary>
    public sealed class ExtensionTypeRegister : IExtensionTypesService
    {
        private readonly object _sync = new object();

        /// <summary>
        /// Installed extension types with the types they extend, in the order they were installed.
        /// </summary>
        private readonly List<KeyValuePair<Type, Type>> _extensions = new List<KeyValuePair<Type, Type>>();

        /// <summary>
        /// Installs <paramref name="extension"/> for each type its <see cref="ObjectExtensionAttribute"/>s
        /// name; installing it again changes nothing. A type without the attribute is not installed.
        /// </summary>
        public void InstallExtensionType(Type extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException(nameof(extension));
            }

            var attributes = (ObjectExtensionAttribute[])extension.GetCustomAttributes(typeof(ObjectExtensionAttribute), true);
            lock (_sync)
            {
                foreach (var attribute in attributes)
                {
                    if (attribute.OriginalType == null)
                    {
                        continue;
                    }

                    var pair = new KeyValuePair<Type, Type>(attribute.OriginalType, extension);
                    if (!_extensions.Contains(pair))
                    {
                        _extensions.Add(pair);
                    }
                }
            }
        }

        /// <summary>
        /// Extension types installed for <paramref name="original"/> or for a type it derives from
        /// or implements, each once, in the order they were installed.
        /// </summary>
        public List<Type> GetExtensionTypes(Type original)
        {
            if (original == null)
            {
                return new List<Type>();
            }

            lock (_sync)
            {
                return _extensions
                    .Where(pair => pair.Key.IsAssignableFrom(original))
                    .Select(pair => pair.Value)
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// The extension values that <paramref name="o"/> holds for its extension types; none for an
        /// object that holds no extensions.
        /// </summary>
        public IEnumerable<object> GetExtensionValues(object o)
        {
            if (!(o is IExtensionableObject extensionable))
            {
                return Enumerable.Empty<object>();
            }

            return GetExtensionTypes(o.GetType())
                .Select(extensionable.GetExtension)
                .Where(value => value != null)
                .ToList();
        }

        /// <summary>
        /// The extension value of type <paramref name="extensionType"/> that <paramref name="o"/>
        /// holds; null when it holds none.
        /// </summary>
        public object GetExtensionValue(object o, Type extensionType)
        {
            return (o as IExtensionableObject)?.GetExtension(extensionType);
        }

        /// <summary>
        /// Whether <paramref name="obj"/> is itself a value of an installed extension type.
        /// </summary>
        public bool IsExtension(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var type = obj.GetType();
            lock (_sync)
            {
                return _extensions.Any(pair => pair.Value.IsAssignableFrom(type));
            }
        }
    }
}
