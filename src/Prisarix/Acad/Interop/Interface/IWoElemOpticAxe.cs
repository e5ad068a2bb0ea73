/*
 * Declares native getters and setters for an element's optic axe: an on/off flag, its direction as
 * a Point3d, a set length, a double-side flag and a separately calculated length.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoElemOpticAxe
    {
        void SetIsOpticAxe(bool axe);
        bool GetIsOpticAxe();
        void SetOpticAxe([Ref] Point3d axe);
        Point3d GetOpticAxe();
        void SetOpticAxeLength(double length);
        double GetOpticAxeLength();
        void SetDoubleSideOpticAxe(bool showMode);
        bool GetDoubleSideOpticAxe();
        double GetOpticAxeCalculatedLength();
    }
}
