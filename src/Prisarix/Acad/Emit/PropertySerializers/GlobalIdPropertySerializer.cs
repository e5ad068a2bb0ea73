/*
 * Serializes a single GlobalId property into the DsData value slot at the property's index, using
 * the base class's Getter and Setter delegates.
 */
using System;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class GlobalIdPropertySerializer : PrimitivePropertySerializerBase<GlobalId>
    {
        public GlobalIdPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var value = propertySerializeData.DsData.GetValueT<GlobalId>(propertySerializeData.Index);

            // The value read from the slot is assigned without any check or conversion.
            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
        }
    }
}
