/*
 * Loads and saves a list of AcadObjectRef items as a list of ReferenceId values, with the same
 * three cases as the single reference serializer. Unlike it, load creates new reference objects
 * owned by the property's object and list. Save leaves out null references and references that
 * can't be linked, so the stored list can be shorter.
 */
using Prisarix.Acad.Net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class AcadObjectRefArrayPropertySerializer : PropertySerializerGetterBase<IList>, IPropertySerializer {
    private readonly IWoFactory _woFactory;

    public AcadObjectRefArrayPropertySerializer(Type objectType, PropertyInfo propertyInfo, IWoFactory woFactory) :
        base(objectType, propertyInfo) {
        _woFactory = woFactory;
    }

    public void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net) {
        var list = Getter(propertySerializeData.Obj);
        // A null list is neither loaded nor saved.
        if (list == null) {
            return;
        }
        list.Clear();
        List<ReferenceId> listRef = propertySerializeData.DsData.GetArrayValueT<ReferenceId>(propertySerializeData.Index);
        for (int i = 0; i < listRef.Count; i++) {
            ReferenceId refId = listRef[i];
            GlobalId globalObjId = propertySerializeData.DsData.GetRefObjectId(refId.AcId);
            // Paper -1 is taken as the current paper, as for single references.
            if (globalObjId.paperId == -1) {
                globalObjId.paperId = propertySerializeData.PaperId;
            }
            // References that resolve to a null id are not added.
            if (!globalObjId.IsNull) {
                var objRef = new AcadObjectRef((INetObject)(propertySerializeData.Obj as IAcadObject), list);
                objRef.AcId = globalObjId;
                list.Add(objRef);
            }
        }
    }

    public void SaveValue(PropertySerializeData propertySerializeData, bool deepSave) {
        IList list = Getter(propertySerializeData.Obj);
        if(list == null) {
            return;
        }
        List<ReferenceId> listId = new List<ReferenceId>(list.Count);

        for (int i = 0; i < list.Count; i++) {
            var objRef = list[i] as AcadObjectRef;
            // Every item is expected to be an AcadObjectRef.
            CwAssert.Assert(objRef != null);
            if (objRef.AcId.IsNull) {
                continue;
            }
            var r = new ReferenceId();
            r.AcId.paperId = -1;
            
            if (propertySerializeData.PaperId != objRef.AcId.paperId) {
                // E.g. PaperId 2 with reference paper 5 stores a far link, while paper 0 on either
                // side drops the item.
                if (propertySerializeData.PaperId > 0 && objRef.AcId.paperId > 0) {
                    CwAssert.Assert(propertySerializeData.PaperId != -1);
                    CwAssert.Assert(objRef.AcId.paperId != -1);
                    r.AcId = propertySerializeData.DsData.GetFarLink(objRef.AcId);
                } else {
                    continue;
                }
            } else {
                // Same paper: the handle and its object id are stored with paper -1.
                r.AcId.handle = objRef.AcId.handle;
                r.ObjId = _woFactory.GetIdByHandle(objRef.AcId.handle);
            }

            listId.Add(r);
        }

        propertySerializeData.DsData.SetArrayValue(propertySerializeData.Index, listId);
    }
}
