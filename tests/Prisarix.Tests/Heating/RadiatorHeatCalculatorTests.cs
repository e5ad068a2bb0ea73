using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating calculation's radiator rules: the heat a radiator gives at its working temperature against its
    /// nominal 70 K head, the coolant's temperature drop across it, and the area a heat flow density asks for.
    /// </summary>
    public sealed class RadiatorHeatCalculatorTests
    {
        [Fact]
        public void A_radiator_gives_its_heat_by_the_head_over_the_air_and_none_below_the_air()
        {
            // 80 °C water in a 20 °C room: a 60 K head of the nominal 70 K, to the power 1.3
            Assert.Equal(818.41, RadiatorHeatCalculator.CalcHeat(1000, 80, 20, 0.3), 2);
            Assert.Equal(0, RadiatorHeatCalculator.CalcHeat(1000, 15, 20, 0.3));
            Assert.Equal(70, RadiatorHeatCalculator.CalcAverageTemperature(80, 20));
            Assert.Equal(203.06, RadiatorHeatCalculator.CalcHeatFlowDensity(500, 35, 0.3, 360, 0), 2);
            Assert.Equal(0, RadiatorHeatCalculator.CalcHeatFlowDensity(500, -1, 0.3, 360, 0));
        }

        [Fact]
        public void The_coolant_drops_by_the_heat_over_its_flow_and_not_at_all_without_flow_or_head()
        {
            Assert.Equal(19.995, RadiatorHeatCalculator.CalcTemperatureLoss(1000, 1, 1, 43, 80, 20), 3);
            Assert.Equal(0, RadiatorHeatCalculator.CalcTemperatureLoss(1000, 1, 1, 0, 80, 20));
            Assert.Equal(0, RadiatorHeatCalculator.CalcTemperatureLoss(1000, 1, 1, 43, 20, 20));
            Assert.Equal(0, RadiatorHeatCalculator.CalcTemperatureLoss(1000, 1, 1, 43, 18, 20));
            Assert.Equal(5, RadiatorHeatCalculator.CalculateArea(200, 1000));
            Assert.Equal(0, RadiatorHeatCalculator.CalculateArea(0, 1000));
        }
    }
}
