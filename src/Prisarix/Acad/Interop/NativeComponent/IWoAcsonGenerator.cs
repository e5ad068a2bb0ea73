/*
 * Declares the native Acson generator: SetAcsonView plus three GenerateAcsonScheme overloads. The
 * overloads take no ids, one ObjectId array, or separate object and entity id arrays. Every call
 * returns an ErrCode, and each id array is a Wl array that CwCenterCore.dll creates and deletes.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface IWoAcsonGenerator : IWlAppModuleComponent
    {  
        ErrCode SetAcsonView();
        ErrCode GenerateAcsonScheme();
        ErrCode GenerateAcsonScheme([MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray"), Ref] ObjectId[] selSetIds);
        ErrCode GenerateAcsonScheme([MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray"), Ref] ObjectId[] objIds, [MarshalAsPrisarixArray(NativeArrayType.Wl, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray"), Ref] ObjectId[] entIds);
    }
}
