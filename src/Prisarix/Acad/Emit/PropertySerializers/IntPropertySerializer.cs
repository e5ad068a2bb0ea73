/*
 * Copies an int between an object's property and one indexed slot of a record, using the inherited
 * Getter on save and the inherited Setter on load.
 */
using System;
using System.Reflection;


namespace Prisarix.Acad.Emit.PropertySerializers
{
    /// <summary>
    /// Reads and writes an int at the property's index in the record.
    /// </summary>
    sealed class IntPropertySerializer : PrimitivePropertySerializerBase<int>
    {
        public IntPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var value = propertySerializeData.DsData.GetValueT<int>(propertySerializeData.Index);

            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            // Load reads this same Index slot with GetValueT<int>, so both directions must be
            // given the same index for the value to come back.
            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
        }
    }
}
