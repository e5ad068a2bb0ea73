/*
 * Copies an ObjectId property to and from one indexed slot of a record: save hands the Getter's
 * value to SetValueT, and load hands the result of GetValueT<ObjectId> to the Setter.
 */
using System;
using System.Reflection;


using Prisarix.Acad.DbDwgObjects;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    /// <summary>
    /// Reads and writes an ObjectId at the property's index; load goes straight to the setter
    /// without checks.
    /// </summary>
    sealed class ObjectIdPropertySerializer : PrimitivePropertySerializerBase<ObjectId>
    {
        public ObjectIdPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            // The slot is chosen only by Index, so load must use the index the value was saved
            // under.
            var value = propertySerializeData.DsData.GetValueT<ObjectId>(propertySerializeData.Index);

            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value);
        }
    }
}
