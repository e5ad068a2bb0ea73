/*
 * A native-marshalled rectangle given by four settable edge coordinates. Nothing checks that Left
 * and Right, or Top and Bottom, are ordered.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct RectDto
{
    public double Left { get; set; }

    public double Top { get; set; }

    public double Right { get; set; }

    public double Bottom { get; set; }
}
