/*
 * Copies one bool between the property and a record slot through the compiled setter and getter.
 */
using System;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class BoolPropertySerializer : PrimitivePropertySerializerBase<Boolean>
{
    public BoolPropertySerializer(Type objectType, PropertyInfo propertyInfo)
        : base(objectType, propertyInfo)
    {
    }

    public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
    {
        Boolean value = propertySerializeData.DsData.GetValueT<Boolean>(propertySerializeData.Index);
        Setter(propertySerializeData.Obj, value);
    }

    public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
    {
        // Save only reads, so it works for a property without a setter.
        Boolean value = Getter(propertySerializeData.Obj);
        
        propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
    }
}
