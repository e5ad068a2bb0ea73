/*
 * An immutable native-marshalled 2D point whose X and Y are set only by the constructor.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct Point2Dto
{
    public Point2Dto(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }
}
