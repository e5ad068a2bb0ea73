/*
 * Declares pipe heat-loss calculations from a diameter in millimetres, pipe and air temperatures,
 * and eps, which defaults to 0.9.
 */
namespace Prisarix.Piping.Common.Calc
{
    /// <summary>
    /// Калькулятор тепловых потерь
    /// </summary>
    public interface IHeatLossCalculator
    {
        /// <summary>
        /// Also takes a length in metres and a flow.
        /// </summary>
        double CalcDeltaT(double dInMm, double tTube, double tAir, double lInM, double flow, double eps = 0.9);

        double CalcLinearQLossPerM(double dInMm, double tTube, double tAir, double eps = 0.9);

        double CalcLinearQLossPerM2(double dInMm, double tTube, double tAir, double eps = 0.9);
    }
}
