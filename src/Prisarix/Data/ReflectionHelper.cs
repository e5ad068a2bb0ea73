using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Reflection look-ups of the data layer: which properties a database kit stores and which
    /// field of a table names its records.
    /// </summary>
    internal static class ReflectionHelper
    {
        /// <summary>
        /// The <see cref="DatabaseSerializableAttribute"/>s of <paramref name="property"/>, inherited
        /// ones included; empty when the property is not stored in the database.
        /// </summary>
        public static DatabaseSerializableAttribute[] GetDatabaseSerializableAttribute(PropertyInfo property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            return Attribute.GetCustomAttributes(property, typeof(DatabaseSerializableAttribute), true).OfType<DatabaseSerializableAttribute>().ToArray();
        }

        /// <summary>
        /// The main field of <paramref name="dataType"/>, whose value is the text of its records;
        /// null when the table has none.
        /// </summary>
        public static IDataFieldPrimitive GetMainField(IDataType dataType)
        {
            return dataType?.DataFieldsPrimitive.FirstOrDefault(field => field.Main);
        }
    }
}
