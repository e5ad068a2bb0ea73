/*
 * Serializes a double property into the DsData value slot at the property's index, using the base
 * class's Getter and Setter delegates.
 */
using System;
using System.Reflection;


namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class DoublePropertySerializer : PrimitivePropertySerializerBase<double>
    {
        public DoublePropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var value = propertySerializeData.DsData.GetValueT<double>(propertySerializeData.Index);

            // Assigns whatever GetValueT returns for the slot, with no default or range check
            // applied here.
            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
        }
    }
}
