/*
 * Declares the native factory for data objects keyed by ObjectId. CreateDo, GetOid, CloneDo and
 * DeepCloneDo hand an id back through their out parameter, and DeleteDo, GetDo and ReleaseDo also
 * take a paper id. Results come back as an ErrCode, except that GetDo returns an IDoDrive and
 * IsDataObject returns a bool.
 */
using Prisarix.Acad.Interop.Interface;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface IEngDoFactory : IWlAppModuleComponent
    {
        ErrCode CreateDo(out ObjectId id,
                         [MarshalAsPrisarixString(NativeStringType.WcharPtr)] string typeName,
                         [MarshalAsPrisarixString(NativeStringType.WcharPtr)] string doName,
                         [MarshalAsPrisarixString(NativeStringType.WcharPtr)] string depName);
        ErrCode DeleteDo(int paperId, ObjectId id);
        /// <summary>
        /// Liveness is reported as an ErrCode, not as a bool.
        /// </summary>
        ErrCode IsAliveDo(ObjectId id);
        IDoDrive GetDo(int paperId, ObjectId id);
        ErrCode ReleaseDo(int paperId, ObjectId id);
        ErrCode GetOid(out ObjectId id, [MarshalAsPrisarixString(NativeStringType.WcharPtr)] string objName, [MarshalAsPrisarixString(NativeStringType.WcharPtr)] string dictName);
        ErrCode CloneDo(out ObjectId first, ObjectId second);
        ErrCode DeepCloneDo(out ObjectId first, ObjectId second);
        bool IsDataObject(ObjectId doId);

    }
}
