/*
 * Immutable value that pairs one contour loop with the isoline level it belongs to and a flag
 * telling whether that loop is closed.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines;

public readonly struct ContourData
{
    public ContourData(IsolineLevelInfo level, ContourLoop loop, bool isClosed)
    {
        Level = level;
        Loop = loop;
        IsClosed = isClosed;
    }

    public IsolineLevelInfo Level { get; }

    public ContourLoop Loop { get; }

    public bool IsClosed { get; }
}
