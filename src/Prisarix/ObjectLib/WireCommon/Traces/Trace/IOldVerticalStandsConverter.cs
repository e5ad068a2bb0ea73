/*
 * Converts an AcadVerticalStand to the given vertical stand type.
 */
using Prisarix.Acad.Net.VerticalObjects;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

public interface IOldVerticalStandsConverter
{
    void Convert(AcadVerticalStand oldStand, VerticalStandType standType);
}
