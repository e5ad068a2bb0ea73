/*
 * Property attribute that extends the serializable marker with a storage kind and a NotSerialize
 * flag.
 */
using System;
using Prisarix.Studio.Reflection;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class DatabaseSerializableAttribute : ItemPropertySerializableAttribute
{
    public DbSerializablePropertyType PropertyType { get; set; }

    public bool NotSerialize { get; set; }
}
