using Prisarix.Piping.Common.Calc;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The regulation fixture's pressure loss and flow coefficient (Kv), which the heating calculation's fixture
    /// selector and model objects ask of the registered calculator, and the head a pump has to add.
    /// </summary>
    public class HydraulicsTests
    {
        [Fact]
        public void AFixturesLossAndItsKvAreEachOthersInverseAndAZeroGivesNoDivision()
        {
            IFixturePressureLossAndKvCalculator calculator = new FixturePressureLossAndKvCalculator();

            Assert.Equal(2.25, calculator.CalculatePressureLoss(300, 2));
            Assert.Equal(2, calculator.CalculateKv(300, 2.25));
            Assert.Equal(0, calculator.CalculatePressureLoss(300, 0));
            Assert.Equal(0, calculator.CalculateKv(300, 0));
        }

        [Fact]
        public void APumpAddsOnlyTheShortfallOverTheGivenHeadWithItsSafetyMargin()
        {
            Assert.Equal(2.2, PumpHeadCalculator.Calculate(12, 10, 10));
            Assert.Equal(0, PumpHeadCalculator.Calculate(10, 10, 10));
            Assert.Equal(0, PumpHeadCalculator.Calculate(8, 10, 10));
        }
    }
}
