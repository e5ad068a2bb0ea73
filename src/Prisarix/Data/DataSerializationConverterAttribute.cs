/*
 * Property attribute that names a converter type and an optional parameter object for
 * serialization.
 */
using System;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class DataSerializationConverterAttribute : Attribute
{
    public Type Type { get; set; }
    public object Parameter { get; set; }
}
