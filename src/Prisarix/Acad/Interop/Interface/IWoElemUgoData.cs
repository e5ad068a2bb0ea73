/*
 * Declares native access to an element's Ugo display. It covers the 2D display flag, stretching on
 * or off with separate X and Y factors, and an optional bounding box. The box is switched on with
 * min and max corners and off with its own call, and IsUgoBoundBox reports whether it is set.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoElemUgoData
    {
        bool GetShow2DUgo();
        void SetShow2DUgo(bool val);

        bool GetIsStretch();
        void SetIsStretch(bool stretch);

        double GetXStretch();
        void SetXStretch(double stretch);

        double GetYStretch();
        void SetYStretch(double stretch);

        bool IsUgoBoundBox();
        void SetUgoBoundBoxOn([Ref] Point3d min, [Ref] Point3d max);
        void GetUgoBoundBox(out Point3d min, out Point3d max);
        void SetUgoBoundBoxOff();
    }
}
