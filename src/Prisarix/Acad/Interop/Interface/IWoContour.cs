/*
 * Gives a contour's full and simplified data interfaces, plus its circle text font, set by name
 * and read back through an out string.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoContour
    {
        IWoContourData ContourData();
        IWoContourDataSimplified ContourDataSimplified();

        void SetCircleTextFont([MarshalAsPrisarixString] [Ref] string name);

        void GetCircleTextFont([MarshalAsPrisarixString] out string font);
    }
}
