/*
 * Serializes a list-of-double property as an array stored in the DsData at the property's index.
 * It fills the list instance the object already holds instead of assigning a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


using Prisarix.Extensions;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class DoubleArrayPropertySerializer : ArrayPropertySerializer<double>
    {
        public DoubleArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var list = Getter(propertySerializeData.Obj);

            if (list == null)
                throw new Exception("Primetive list can't be null IList<int>");

            // The getter must return an existing list whose contents get replaced. A stored array
            // {1.5, 2.5} loaded over a list {9.0} leaves exactly {1.5, 2.5}, and the property
            // needs no setter.
            list.Clear();

            var value = propertySerializeData.DsData.GetArrayValueT<double>(propertySerializeData.Index);

            list.AddRange(value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var list = Getter(propertySerializeData.Obj);

            if (list == null)
                throw new Exception("Primetive list can't be null IList<int>");

            // Writes the whole list to the same index LoadValue reads from.
            propertySerializeData.DsData.SetArrayValue(propertySerializeData.Index, list);
        }
    }
}
