using System;
using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Register of the table types whose records are made on the fly during an import: when an
    /// imported row names a parent record that its table does not have yet, a record of a
    /// registered type is added with that name, while for any other type the row is reported as
    /// wrong. Components register their types when they start.
    /// </summary>
    public sealed class TypeService
    {
        private readonly HashSet<Type> _autoAddTypes = new HashSet<Type>();

        /// <summary>
        /// Registers <paramref name="type"/>: its missing records are made on import. Registering a
        /// type twice changes nothing.
        /// </summary>
        public void Add(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            _autoAddTypes.Add(type);
        }

        /// <summary>
        /// Whether a missing record of <paramref name="type"/> is made on import, that is whether
        /// the type, or a type it derives from, is registered.
        /// </summary>
        public bool IsNeedBuildDataObject(Type type)
        {
            if (type == null)
            {
                return false;
            }

            foreach (var autoAddType in _autoAddTypes)
            {
                if (autoAddType.IsAssignableFrom(type))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
