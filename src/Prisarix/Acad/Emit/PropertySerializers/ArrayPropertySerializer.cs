/*
 * Base for serializers of primitive lists: the getter reads the property as IList<T>, and
 * subclasses copy its items to or from an array slot of the record.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace Prisarix.Acad.Emit.PropertySerializers;

internal abstract class ArrayPropertySerializer<T> : PropertySerializerGetterBase<IList<T>>, IPropertySerializer {
    public abstract void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net);

    public abstract void SaveValue(PropertySerializeData propertySerializeData, bool deepSave);

    protected ArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo) :
        base(objectType, propertyInfo)
    {
    }
}
