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
    /// The small circulating rings of the heating calculation (the ring hydraulics calculator, whose rings the small
    /// rings and balancing reports list): the ring of the highest loss among those balanced (all, or those chosen) is the
    /// main one; every
    /// other ring's pressure difference is how much less its own part loses than the main ring's own part (in per cent
    /// and absolute); the rings' sections are numbered main ring first, and the rings are listed by their difference
    /// and named, the main ring by its own name.
    /// </summary>
    public sealed class SmallRingsCalculationTests
    {
        private readonly IHeatingCalcTraceModelObject _shared = Trace(1000);

        [Fact]
        public void Each_ring_is_weighed_against_the_main_ring_by_the_parts_they_do_not_share()
        {
            var main = Ring(11000, false, _shared, Trace(10000));
            var far = Ring(9000, true, _shared, Trace(8000));
            var near = Ring(10500, true, _shared, Trace(9500));
            var network = Network(main, far, near);
            main.Setup(r => r.CreateSegments(1)).Returns(3);
            far.Setup(r => r.CreateSegments(3)).Returns(5);
            var calculator = new HeatingHydralicRingCalculator(Mock.Of<IHtSettingService>());

            calculator.CalcSmallRings(network.Object, BalancingRings.AllRings);

            Assert.True(main.Object.IsMain);
            Assert.Equal((0.0, 0.0), (main.Object.PreassureDiff, main.Object.RegulationPreassureDiff));
            Assert.Equal((20.0, 2000.0), (far.Object.PreassureDiff, far.Object.RegulationPreassureDiff));
            Assert.Equal((5.0, 500.0), (near.Object.PreassureDiff, near.Object.RegulationPreassureDiff));
            near.Verify(r => r.CreateSegments(5));
            Assert.Equal(new[] { main.Object, near.Object, far.Object }, network.Object.BalancingRings);
            Assert.Equal(3, network.Object.BalancingRings.Select(r => r.Name).Distinct().Count());
            Assert.DoesNotContain("1", main.Object.Name);

            calculator.CalcSmallRings(network.Object, BalancingRings.SelectedRings);

            // among the rings chosen for balancing only
            Assert.Equal(new[] { near.Object, far.Object }, network.Object.BalancingRings);
            Assert.True(near.Object.IsMain);
            Assert.Equal((9500 - 8000) / 9500.0 * 100, far.Object.PreassureDiff, 9);
        }

        [Fact]
        public void Against_a_main_ring_that_loses_nothing_of_its_own_a_ring_has_no_difference()
        {
            var main = Ring(1000, true, _shared);
            var other = Ring(1000 - 1, true, _shared, Trace(0));
            var network = Network(other, main);

            new HeatingHydralicRingCalculator(Mock.Of<IHtSettingService>()).CalcSmallRings(network.Object, BalancingRings.AllRings);

            Assert.True(main.Object.IsMain);
            Assert.Equal((0.0, 0.0), (other.Object.PreassureDiff, other.Object.RegulationPreassureDiff));
        }

        private static Mock<IHeatingCalcNetwork> Network(params Mock<IHeatingCirculatingRing>[] rings)
        {
            var network = new Mock<IHeatingCalcNetwork>();
            network.SetupGet(n => n.Rings).Returns(rings.Select(r => r.Object).ToList());
            network.SetupProperty(n => n.BalancingRings);
            return network;
        }

        private static Mock<IHeatingCirculatingRing> Ring(double loss, bool selected, params IHeatingCalcModelObject[] objects)
        {
            var ring = new Mock<IHeatingCirculatingRing>();
            ring.SetupGet(r => r.PreassureLoss).Returns(loss);
            ring.SetupGet(r => r.SelectedForBalancing).Returns(selected);
            // a device between the shared and the ring's own pipe: two pipes in a row would ask the catalogue for their
            // junction's resistance
            var list = objects.ToList();
            list.Insert(1, Mock.Of<IHeatingCalcDeviceModelObject>());
            ring.SetupGet(r => r.Objects).Returns(list);
            ring.SetupProperty(r => r.IsMain);
            ring.SetupProperty(r => r.Name);
            ring.SetupProperty(r => r.PreassureDiff, -1.0);
            ring.SetupProperty(r => r.RegulationPreassureDiff, -1.0);
            return ring;
        }

        private static IHeatingCalcTraceModelObject Trace(double loss)
        {
            var trace = new Mock<IHeatingCalcTraceModelObject>();
            trace.SetupGet(t => t.PressureLossSum).Returns(loss);
            trace.SetupProperty(t => t.CoefficientsOfLocalResistanceSum);
            return trace.Object;
        }
    }
}
