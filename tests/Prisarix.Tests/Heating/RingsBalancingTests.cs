using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Module;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// Two steps of the heating calculation's hydraulics over a net's circulating rings: a device's heat is carried by
    /// each pipe in the share of the device's rings that pass through it; and the balancing sets the regulation fixtures
    /// that lie on most rings first, each against its ring with the least regulation pressure left, the change of its
    /// loss taken off every ring through it (their ratio of regulation to whole difference kept), while a fixture on the
    /// main ring or on none keeps its Kv.
    /// </summary>
    public sealed class RingsBalancingTests
    {
        [Fact]
        public void A_devices_heat_is_shared_among_its_pipes_by_the_rings_through_each()
        {
            var big = Mock.Of<IHeatingCalcDeviceModelObject>(d => d.Heat == 1000);
            var small = Mock.Of<IHeatingCalcDeviceModelObject>(d => d.Heat == 500);
            Mock<IHeatingCalcTraceModelObject> both = new(), one = new(), none = new();
            var rings = new List<IHeatingCirculatingRing>
            {
                Ring(0, 0, big, both.Object, small), Ring(0, 0, big, both.Object), Ring(0, 0, big, one.Object), Ring(0, 0, none.Object),
            };
            var network = Mock.Of<IHeatingCalcNetwork>(n => n.Rings == rings
                && n.ModelObjects == new List<IHeatingCalcModelObject> { big, small, both.Object, one.Object, none.Object });

            new HeatingHeatDistributor().DistributeHeat(network);

            both.Verify(t => t.AddDeviceHeatPortion(big, 666.67));
            both.Verify(t => t.AddDeviceHeatPortion(small, 500));
            one.Verify(t => t.AddDeviceHeatPortion(big, 333.33));
            one.Verify(t => t.AddDeviceHeatPortion(small, It.IsAny<double>()), Times.Never);
            none.Verify(t => t.AddDeviceHeatPortion(It.IsAny<IHeatingCalcDeviceModelObject>(), It.IsAny<double>()), Times.Never);
        }

        [Fact]
        public void Fixtures_on_most_rings_are_set_first_against_their_tightest_ring_and_the_rings_lose_the_added_loss()
        {
            var onTwo = Fixture(realKv: 1.5, loss: 2);
            var onMain = Fixture(realKv: 2.5, loss: 1);
            var onNone = Fixture(realKv: 3.5, loss: 1);
            var onOne = Fixture(realKv: 4.5, loss: 1);
            var main = Ring(0, 1000, onMain.Object);
            var wide = Ring(6000, 12000, onTwo.Object, onMain.Object, onOne.Object);
            var tight = Ring(3000, 6000, onTwo.Object);
            var network = Mock.Of<IHeatingCalcNetwork>(n => n.Rings == new List<IHeatingCirculatingRing> { main, wide, tight }
                && n.MainRing == main
                && n.RegulationFixtures == new[] { onNone.Object, onOne.Object, onMain.Object, onTwo.Object });
            var chosen = new List<(IHeatingCalcRegulationFixtureModelObject, IHeatingCirculatingRing, double)>();
            var selector = new Mock<IHeatingRegulationFixtureAutoSelector>();
            selector.Setup(s => s.AutoSelectFixture(It.IsAny<IHeatingCalcRegulationFixtureModelObject>(), It.IsAny<IHeatingCirculatingRing>(), It.IsAny<double>()))
                    .Callback((IHeatingCalcRegulationFixtureModelObject f, IHeatingCirculatingRing r, double allowed) => chosen.Add((f, r, allowed)));
            // the selected fixture of two rings loses 3 kPa more than before
            selector.Setup(s => s.AutoSelectFixture(onTwo.Object, tight, It.IsAny<double>())).Callback(() => onTwo.SetupGet(f => f.RealPressureLoss).Returns(5));
            var settings = Mock.Of<IHtSettingService>(s => s.Settings.AllowedRingsPressureDifference == 15);

            new HeatingRingsBalancer(selector.Object, new HeatingRingsPressureDifferencesUpdater(), settings).BalanceCalculationNet(network);

            Assert.Equal(new[] { (onOne.Object, wide, 15.0) }, chosen);
            selector.Verify(s => s.AutoSelectFixture(onTwo.Object, tight, 15), Times.Once);
            Assert.Equal((3000.0, 6000.0), (wide.RegulationPreassureDiff, wide.PreassureDiff));
            Assert.Equal((0.0, 0.0), (tight.RegulationPreassureDiff, tight.PreassureDiff));
            Assert.Equal((2.5, 3.5), (onMain.Object.CalculatedKv, onNone.Object.CalculatedKv));
        }

        private static IHeatingCirculatingRing Ring(double regulation, double whole, params IHeatingCalcModelObject[] objects)
        {
            var ring = new Mock<IHeatingCirculatingRing>();
            ring.SetupProperty(r => r.RegulationPreassureDiff, regulation);
            ring.SetupProperty(r => r.PreassureDiff, whole);
            ring.SetupGet(r => r.Objects).Returns(objects.ToList());
            return ring.Object;
        }

        private static Mock<IHeatingCalcRegulationFixtureModelObject> Fixture(double realKv, double loss)
        {
            var fixture = new Mock<IHeatingCalcRegulationFixtureModelObject>();
            fixture.SetupProperty(f => f.RealKv, realKv);
            fixture.SetupProperty(f => f.CalculatedKv);
            fixture.SetupGet(f => f.RealPressureLoss).Returns(loss);
            return fixture;
        }
    }
}
