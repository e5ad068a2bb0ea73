/*
 * Declares installing a sound legend at a point for a minimum-to-maximum level range.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.SoundField;

public interface ISoundLegendComplexInstaller
{
    void InstallLegend(Point3d pos, int minLevel, int maxLevel);
}
