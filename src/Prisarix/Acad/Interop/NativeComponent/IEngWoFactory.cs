/*
 * Declares the native factory for Wo objects. CreateWo takes a type, a class, a dependency id, a
 * view id and an owner id, and hands the new id back through out. The other calls look up, draw,
 * delete or release objects by ObjectId. They also convert between ObjectId, HandleId and
 * GlobalId, and report an object's type, owner and master level.
 */
using Prisarix.Acad.Interop.Interface;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface IEngWoFactory : IWlAppModuleComponent
    {
        ErrCode CreateWo(out ObjectId woId, WiseObjectType woType, ClassType woClassType, int depId, ObjectId viewId, ObjectId ownerBtrId);
        ErrCode DeleteWo(int paperId, ObjectId id);
        ErrCode DrawWoMode(ObjectId id);
        ErrCode IsAliveWo(ObjectId id);
        ErrCode IsAliveObject(ObjectId id);
        IWoDrive GetWo(int paperId, ObjectId id);
        ErrCode ReleaseWo(int paperId, ObjectId id);
        WiseObjectType GetWoType(ObjectId id);
        /// <summary>
        /// A handle is resolved against the database given by dbId.
        /// </summary>
        ObjectId GetIdByHandle(HandleId handle, ObjectId dbId);
        HandleId GetHandleById(ObjectId objId);
        GlobalId GetVidByOid(ObjectId objId);
        ObjectId GetWoOwnerId(ObjectId woId);
        int GetWoMasterLevel(ObjectId woId);
        bool IsWo(ObjectId id);

    }
}
