/*
 * Serializes a list-of-int property as an array in the DsData at the property's index. It refills
 * the existing list instance held by the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


using Prisarix.Extensions;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class IntArrayPropertySerializer : ArrayPropertySerializer<int>
    {
        public IntArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var list = Getter(propertySerializeData.Obj);

            if (list == null)
                throw new Exception("Primetive list can't be null IList<int>");

            // The getter must return a list, which is emptied and then filled. A stored {4, 5}
            // over a list {1, 2, 3} leaves exactly {4, 5}, and no setter is used.
            list.Clear();

            var value = propertySerializeData.DsData.GetArrayValueT<int>(propertySerializeData.Index);

            list.AddRange(value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var list = Getter(propertySerializeData.Obj);

            if (list == null)
                throw new Exception("Primetive list can't be null IList<int>");

            // Writes the list at the index LoadValue reads from, so both directions use one slot.
            propertySerializeData.DsData.SetArrayValue(propertySerializeData.Index, list);
        }
    }
}
