/*
 * Uses the same indexed-slot scheme as the other primitive serializers for a ReferenceId: save
 * writes the Getter's value at Index with SetValueT, and load reads it back with
 * GetValueT<ReferenceId> and hands it to the Setter.
 */
using System;
using System.Reflection;


using Prisarix.Acad.DbDwgObjects;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    /// <summary>
    /// Reads and writes a ReferenceId at the property's index; load goes straight to the setter
    /// without checks.
    /// </summary>
    sealed class ReferenceIdPropertySerializer : PrimitivePropertySerializerBase<ReferenceId>
    {
        public ReferenceIdPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var value = propertySerializeData.DsData.GetValueT<ReferenceId>(propertySerializeData.Index);

            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            // The Getter's value is written as it is, with no substitution for null or default
            // values like the one the string serializer makes.
            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
        }
    }
}
