/*
 * Creates, gets and frees wrappers of two kinds, and converts between handles, object ids and
 * global ids. It also tells object kinds apart, checks liveness by ObjectId, and deep-clones
 * through DeepCloneDo.
 */
namespace Prisarix.Acad;

public interface IWoFactory
{
    IWsWoWrapper NewWsWoWrapper();
    IWsDoWrapper NewWsDoWrapper();
    IWsWoWrapper GetWsWoWrapper();
    IWsDoWrapper GetWsDoWrapper();
    void FreeWsWoWrapper(IWsWoWrapper woWrap);
    void FreeWsDoWrapper(IWsDoWrapper doWrap);
    ObjectId GetIdByHandle(HandleId handle);
    HandleId GetHandleById(ObjectId handle);
    GlobalId GetGlobalIdForObjectId(ObjectId id);
    bool IsWiseObject(GlobalId param1);
    bool IsDataObject(GlobalId id);
    ObjectId DeepCloneDo(ObjectId srcId);
    bool IsObjectAlive(ObjectId id);
    bool IsAliveDo(ObjectId id);
    bool IsAliveWo(ObjectId id);
}
