/*
 * Maps a property holding an AcadObjectRef to a ReferenceId slot in a data record. It changes the
 * existing reference object in place rather than replacing it. Load resolves the stored id through
 * the record into a GlobalId. Save picks one of three forms: a local handle with its object id for
 * the same paper, a far link for another positive paper, or an empty reference with paper -1.
 */
using System;
using System.Reflection;

namespace Prisarix.Acad.Emit;

internal sealed class AcadObjectRefPropertySerializer : PrimitivePropertySerializerBase<AcadObjectRef> {
    private readonly IWoFactory _woFactory;

    public AcadObjectRefPropertySerializer(Type objectType, PropertyInfo propertyInfo, IWoFactory woFactory) : base(objectType, propertyInfo) {
        _woFactory = woFactory;
    }

    /// <summary>
    /// Nothing is loaded when the property is null, since only AcId of the existing reference is
    /// updated.
    /// </summary>
    public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net) {
        AcadObjectRef objRef = Getter(propertySerializeData.Obj);
        if (objRef == null) {
            return;
        }
        var objRefValue = objRef;
        ReferenceId refId = propertySerializeData.DsData.GetValueT<ReferenceId>(propertySerializeData.Index);
        GlobalId globalId = propertySerializeData.DsData.GetRefObjectId(refId.AcId);
        // A resolved paper of -1 is read as the current one: with PaperId 3, {handle h, paper -1}
        // becomes {h, 3}.
        if (globalId.paperId == -1) {
            globalId.paperId = propertySerializeData.PaperId;
        }
        objRefValue.AcId = globalId;
    }

    public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave) {
        AcadObjectRef objRef = Getter(propertySerializeData.Obj);
        if (objRef == null) {
            return;
        }

        var objRefValue = objRef;
        var refValue = new ReferenceId();
        // Paper -1 stays in every form but the far link, since the same-paper branch below only
        // sets the handle.
        refValue.AcId.paperId = -1;

        if (objRefValue.AcId.IsNull) {
            propertySerializeData.DsData.SetValueT<ReferenceId>(propertySerializeData.Index, refValue);
            return;
        }

        // E.g. PaperId 2 and reference paper 5 give a far link; PaperId 0 or reference paper 0
        // gives the empty reference.
        if(propertySerializeData.PaperId != objRefValue.AcId.paperId) {
            if (propertySerializeData.PaperId > 0 && objRefValue.AcId.paperId > 0) {
                CwAssert.Assert(propertySerializeData.PaperId > 0);
                CwAssert.Assert(objRefValue.AcId.paperId > 0);
                refValue.AcId = propertySerializeData.DsData.GetFarLink(objRefValue.AcId);
                propertySerializeData.DsData.SetValueT<ReferenceId>(propertySerializeData.Index, refValue);
                return;
            } else {
                propertySerializeData.DsData.SetValueT(propertySerializeData.Index, refValue);
                return;
            }
        }

        refValue.AcId.handle = objRefValue.AcId.handle;
        refValue.ObjId = _woFactory.GetIdByHandle(objRefValue.AcId.handle);

        propertySerializeData.DsData.SetValueT<ReferenceId>(propertySerializeData.Index, refValue);
    }
}
