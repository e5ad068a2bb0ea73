/*
 * Loads and saves a list of AcadData children as a list of object ids in a record slot, turning
 * each id into a handle on the current paper when loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class AcadDataArrayPropertySerializer : PropertySerializerGetterBase<IList>, IPropertySerializer {
    private readonly IWoFactory _woFactory;

    public AcadDataArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo, IWoFactory woFactory) : 
        base(objectType, propertyInfo) {
        _woFactory = woFactory;
    }

    public void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net) {
        var list = Getter(propertySerializeData.Obj);
        // When the list wraps another collection, loading fills the inner one.
        if(list is IInnerCollectionProvider inner) {
            list = inner.InnerCollection;
        }

        list.Clear();
        List<ObjectId> listId = propertySerializeData.DsData.GetArrayValueT<ObjectId>(propertySerializeData.Index);
        for(int i = 0; i < listId.Count; i++) {
            ObjectId id = listId[i];
            // A null id is reported as a model error on the owning object and skipped, so the
            // loaded list can be shorter than the stored one.
            if(id.IsNull) {
                net.ModelErrors.AddNullChildError(propertySerializeData.Obj);
            } else {
                GlobalId globalId;
                globalId.handle = _woFactory.GetHandleById(id);
                globalId.paperId = propertySerializeData.PaperId;

                // An opened object that isn't AcadData is dropped as well.
                if (net.OpenObject(globalId) is AcadData item) {
                    list.Add(item);
                }
            }
        }
    }

    public void SaveValue(PropertySerializeData propertySerializeData, bool deepSave) {
        IList list = Getter(propertySerializeData.Obj);
        var listIds = new List<ObjectId>(list.Count);

        for(int i = 0; i < list.Count; i++) {
            // Items that aren't AcadData are left out of the stored ids.
            if (list[i] is AcadData child) {
                ObjectId id = _woFactory.GetIdByHandle(child.AcId.handle);
                listIds.Add(id);
                // With &, both operands are evaluated; a child is saved only when deepSave is set
                // and its id isn't null.
                if (!child.AcId.IsNull & deepSave) {
                    child.Save();
                }
            }
        }

        propertySerializeData.DsData.SetArrayValue(propertySerializeData.Index, listIds);
    }
}
