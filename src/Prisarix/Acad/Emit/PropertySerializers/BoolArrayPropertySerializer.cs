/*
 * Copies a list of bools between the property and an array slot, reusing the property's own list
 * instance.
 */
using Prisarix.Cad.DataContainers;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class BoolArrayPropertySerializer : ArrayPropertySerializer<Boolean>
{
    public BoolArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo)
        : base(objectType, propertyInfo)
    {
    }

    public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
    {
        IList<Boolean> list = Getter(propertySerializeData.Obj);
        // The list must exist on load and save; a null one throws rather than being created.
        if (list == null)
        {
            throw new Exception("Primetive list can't be null IList<int>");
        }
        // Clearing first makes the list equal the stored array instead of appending to old items.
        list.Clear();
        list.AddRange(propertySerializeData.DsData.GetArrayValueT<Boolean>(propertySerializeData.Index));
    }

    public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
    {
        IList<bool> list = Getter(propertySerializeData.Obj);
        if (list == null) {
            throw new Exception("Primetive list can't be null IList<int>");
        }
        propertySerializeData.DsData.SetArrayValue(propertySerializeData.Index, list);
    }
}
