using System.Globalization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.WaterSystems;

/// <summary>
/// Names the layer of a pipe of a water system that colours its pipes by diameter: one layer for each
/// catalogue pipe and insulation of the system, so each can take its configuration's colour.
/// </summary>
public static class LayerNameGenerationService
{
    /// <summary>
    /// The system's layer followed by the pipe's size (outer diameter by wall, or its nominal diameter)
    /// and catalogue id, and, for an insulated pipe, the insulation's id and thickness; for example
    /// "T1_32x2.5_17" or "T1_32x2.5_17_4_9". An unknown pipe is named by its id alone.
    /// </summary>
    public static string GetLayerName(DbPipe dbPipe, IWsSystemBaseSettings system, int dbId, int insulationId,
                                      double insulationThickness)
    {
        var name = system?.Layer ?? string.Empty;
        if (dbPipe != null)
        {
            var size = dbPipe.OutDiameter > 0 && dbPipe.WallThickness > 0
                ? dbPipe.NotePipeSize
                : dbPipe.Diameter.ToString(CultureInfo.InvariantCulture);
            name += "_" + size;
        }

        name += "_" + dbId.ToString(CultureInfo.InvariantCulture);

        if (insulationId > 0)
        {
            name += "_" + insulationId.ToString(CultureInfo.InvariantCulture) + "_" +
                    insulationThickness.ToString(CultureInfo.InvariantCulture);
        }

        return name;
    }
}
