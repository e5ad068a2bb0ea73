/*
 * Declares a fixture node with two settable calculated diameters, a flag for varied end diameters,
 * and a pipe series.
 */
namespace Prisarix.Piping.Common.SelectEquipment
{
    public interface IFixtureNode : ICalcDeviceNode
    {
        bool VariedEndDiameters { get; }

        double CalculatedDiameter { get; set; }

        double CalculatedDiameter2 { get; set; }

        string PipeSeries { get; }
    }
}
