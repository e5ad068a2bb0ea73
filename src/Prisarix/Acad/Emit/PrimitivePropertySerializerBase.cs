/*
 * Base for serializers of a single value of type T: it ties the compiled getter and setter to the
 * IPropertySerializer load and save methods, which subclasses supply.
 */
using Prisarix.Acad.Emit.PropertySerializers;
using System;
using System.Reflection;

namespace Prisarix.Acad.Emit;

internal abstract class PrimitivePropertySerializerBase<T> : PropertySerializerBase<T>, IPropertySerializer
{
    public abstract void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net);

    public abstract void SaveValue(PropertySerializeData propertySerializeData, bool deepSave);

    protected PrimitivePropertySerializerBase(Type objectType, PropertyInfo propertyInfo) :
        base(objectType, propertyInfo)
    {
    }
}
