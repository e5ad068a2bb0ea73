/*
 * Declares the native component that holds paper settings. The whole PaperData record moves
 * through GetPaperData and SetPaperData, which return an ErrCode, and single fields such as view,
 * CAD unit, scale and name have their own getters and setters.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwDatabaseInfo : IWlAppModuleComponent
    {
        ErrCode GetPaperData(out PaperData pData);
        ErrCode SetPaperData([Ref] PaperData pData);
        int GetPaperId();
        ViewsEnum GetPaperViewId();
        void SetPaperViewId(ViewsEnum val);
        double GetPaperCadUnit();
        void SetPaperCadUnit(double val);
        double GetPaperScale();
        void SetPaperScale(double val);
        void GetPaperName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
        void SetPaperName([MarshalAsPrisarixString(NativeStringType.Cstr), Ref] string val);
        double GetPaperScaleToUnit();
    }
}
