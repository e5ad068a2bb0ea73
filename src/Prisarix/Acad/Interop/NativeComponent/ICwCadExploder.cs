/*
 * Declares native explode calls that each report an ErrCode: SetupExplode takes two flags,
 * ExplodePlan two file names, ExplodeComplex one ObjectId.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent;

[NativeComponent]
public interface ICwCadExploder: IWlAppModuleComponent
{
    ErrCode SetupExplode(bool delNotWoObjs, bool delWoNotes);
    ErrCode ExplodePlan([MarshalAsPrisarixString, Ref] string fileName, 
        [MarshalAsPrisarixString, Ref] string explFileName);
    ErrCode ExplodeComplex(ObjectId objId);
}
