/*
 * Handles long properties by refusing them. Both load and save throw an Exception that points to
 * Int32, so any object serialized through this serializer fails at that property.
 */
using System;
using System.Reflection;


namespace Prisarix.Acad.Emit.PropertySerializers
{
    /// <summary>
    ///     Сериалайзер для long типа
    /// </summary>
    sealed class LongPropertySerializer : PrimitivePropertySerializerBase<long>
    {
        public LongPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            throw new Exception("Long value get not supported, use Int32 type");
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            throw new Exception("Long value set not supported, use Int32 type");
        }
    }
}
