/*
 * Places an illumination legend at a point, built from the given items and a named scheme.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public interface IIlluminationLegendComplexInstaller
{
    void InstallLegend(Point3d pos, IReadOnlyList<IlluminationItem> items, string schemeName);
}
