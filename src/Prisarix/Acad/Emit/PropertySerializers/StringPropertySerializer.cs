/*
 * Serializes a string property into the DsData value slot at the property's index, using the base
 * class's Getter and Setter delegates.
 */
using System;
using System.Reflection;


namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class StringPropertySerializer : PrimitivePropertySerializerBase<string>
    {
        public StringPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var value = propertySerializeData.DsData.GetValueT<string>(propertySerializeData.Index);

            // The read value is assigned as returned by GetValueT, with no check.
            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            // A null string is written as an empty string, so null itself is never stored.
            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value ?? string.Empty);
        }
    }
}
