using System;
using Prisarix.Piping.Common.Calc;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The heat a bare pipe gives off (the heat loss calculator the heating calculation asks for a trace segment's
    /// temperature drop): radiation plus convection from the pipe's surface, and the coolant's exponential cooling
    /// along the pipe for its flow.
    /// </summary>
    public sealed class PipeHeatLossTests
    {
        [Fact]
        public void A_warm_pipe_loses_heat_by_its_surface_and_nothing_when_not_warmer_than_the_air()
        {
            IHeatLossCalculator calculator = new HeatLossCalculator();

            // a 20 mm pipe at 80 °C in 20 °C air: about 65.5 W a metre, 1043 W a square metre of its surface
            Assert.Equal(65.53, calculator.CalcLinearQLossPerM(20, 80, 20), 2);
            Assert.Equal(1043.0, calculator.CalcLinearQLossPerM2(20, 80, 20), 1);
            Assert.True(calculator.CalcLinearQLossPerM(40, 80, 20) > calculator.CalcLinearQLossPerM(20, 80, 20));
            Assert.True(calculator.CalcLinearQLossPerM(20, 80, 20, 0.3) < calculator.CalcLinearQLossPerM(20, 80, 20));
            Assert.Equal(0, calculator.CalcLinearQLossPerM(20, 20, 20));
            Assert.Equal(0, calculator.CalcLinearQLossPerM2(20, 15, 20));
            Assert.Throws<ArgumentOutOfRangeException>(() => calculator.CalcLinearQLossPerM(-1, 80, 20));
        }

        [Fact]
        public void The_coolant_cools_along_the_pipe_by_its_flow_and_at_most_down_to_the_air()
        {
            IHeatLossCalculator calculator = new HeatLossCalculator();

            // 10 m of 20 mm pipe, 100 kg/h of water at 80 °C in 20 °C air
            Assert.Equal(5.378, calculator.CalcDeltaT(20, 80, 20, 10, 100), 3);
            Assert.True(calculator.CalcDeltaT(20, 80, 20, 10, 200) < calculator.CalcDeltaT(20, 80, 20, 10, 100));
            Assert.Equal(60, calculator.CalcDeltaT(20, 80, 20, 10, 0.0001), 6);
            Assert.Equal(0, calculator.CalcDeltaT(20, 18, 20, 10, 100));
            Assert.Equal(0, calculator.CalcDeltaT(0, 80, 20, 10, 100));
            Assert.Throws<ArgumentOutOfRangeException>(() => calculator.CalcDeltaT(20, 80, 20, -1, 100));
            Assert.Throws<ArgumentOutOfRangeException>(() => calculator.CalcDeltaT(20, 80, 20, 10, -1));
        }
    }
}
