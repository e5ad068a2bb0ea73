/*
 * Records an old field name together with a converter type, which must implement
 * IDataOldFieldEnumConverter and so expose a Values array.
 */
using System;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldEnumFieldNameAttribute : DataOldFieldNameAttributeBase
{
    public DataOldEnumFieldNameAttribute(string oldName, Type converterType) : base(oldName)
    {
        // A null type raises NullReferenceException before the interface check runs; a type that
        // does not implement the interface raises ArgumentException.
        if (converterType == null)
            throw new NullReferenceException("Type is null");

        if (!typeof(IDataOldFieldEnumConverter).IsAssignableFrom(converterType))
            throw new ArgumentException($"{converterType} is not derive {nameof(IDataOldFieldEnumConverter)}");

        Converter = converterType;
    }

    public Type Converter { get; }
}

public interface IDataOldFieldEnumConverter
{
    object[] Values { get; }
}
