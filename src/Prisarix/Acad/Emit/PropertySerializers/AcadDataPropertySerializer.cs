/*
 * Loads and saves one AcadData property as an object id in a record slot. On load it opens the
 * object through the net; on save it can also save the referenced object.
 */
using Prisarix.Acad.Net;
using System;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class AcadDataPropertySerializer : PrimitivePropertySerializerBase<AcadData> {
    private readonly IWoFactory _woFactory;

    public AcadDataPropertySerializer(Type objectType, PropertyInfo propertyInfo, IWoFactory woFactory) :
        base(objectType, propertyInfo) {
        _woFactory = woFactory;
    }

    public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net) {
        ObjectId id = propertySerializeData.DsData.GetValueT<ObjectId>(propertySerializeData.Index);

        // A null id sets the property to null without opening anything.
        if (id.IsNull) {
            Setter(propertySerializeData.Obj, default);
            return;
        }
        GlobalId globalId;
        globalId.handle = _woFactory.GetHandleById(id);
        globalId.paperId = propertySerializeData.PaperId;

        // The result is null when the opened object isn't AcadData, and that null is what gets
        // set.
        AcadData data = net.OpenObject(globalId) as AcadData;

        Setter(propertySerializeData.Obj, data);
    }

    public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave) {
        AcadData data = Getter(propertySerializeData.Obj);
        
        if (data == null) {
            propertySerializeData.DsData.SetValueT<ObjectId>(propertySerializeData.Index, default);
            return;
        }

        ObjectId id = _woFactory.GetIdByHandle(data.AcId.handle);

        propertySerializeData.DsData.SetValueT<ObjectId>(propertySerializeData.Index, id);

        // The id is written before the child is saved, and the child is saved only for deepSave
        // with a non-null id.
        if (!data.AcId.IsNull & deepSave) {
            data.Save();
        }
    }
}
