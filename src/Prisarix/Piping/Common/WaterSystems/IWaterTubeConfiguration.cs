/*
 * Declares a water tube configuration. Its id and color can be set, while its name, system,
 * database, insulation and image data are read-only.
 */
using Prisarix.Utils;
using System;

namespace Prisarix.Piping.Common.WaterSystems
{
    public interface IWaterTubeConfiguration
    {
        int Id { get; set; }
        string Name { get; }
        int SystemId { get; }
        int DbId { get; }
        int InsulationDbId { get; }
        double InsulationThickness { get; }
        Enum Image { get; }
        CwColor TubeColor { get; set; }
    }
}
