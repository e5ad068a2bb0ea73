/*
 * Native event sink that receives batches of edit events on scheme objects (drags, grip moves,
 * copies, erasures) as arrays marshaled through create and delete functions in CwCenterCore.dll,
 * plus one connection event and two calls that carry no data; every call returns an ErrCode.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>Интерфейс взаимодействия с событиями</summary>
    [NativeComponent]
    public interface IWoEventSink: IWlAppModuleComponent {
        ErrCode MoveDrag([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateWoEventMovedArray", "DeleteWoEventMovedArray"), Ref]WoEventMoved[] eventData);
        ErrCode MoveGrip([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateWoEventGrippedArray", "DeleteWoEventGrippedArray"), Ref]WoEventGripped[] eventData);
        /// <summary>
        /// Uses the same WoEventGripped array type and the same marshaling functions as MoveGrip.
        /// </summary>
        ErrCode MoveDirectionGrip([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateWoEventGrippedArray", "DeleteWoEventGrippedArray"), Ref]WoEventGripped[] eventData);
        /// <summary>
        /// Unlike the batch calls, this one takes a single connection record by reference and also
        /// hands back a boolean through isLink.
        /// </summary>
        ErrCode MoveConnect([Ref]WoConnectionEventData connectionEventData, out bool isLink);
        ErrCode WoCopied([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateWoEventCopiedArray", "DeleteWoEventCopiedArray"), Ref]WoEventCopied[] eventData);
        ErrCode WoErased([MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateWoEventErasedArray", "DeleteWoEventErasedArray"), Ref]WoEventErased[] eventData);
        ErrCode UndoEnded();
        ErrCode EndProcessing();
    }
}
