using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The setting of a balancing valve on a circulating ring (the regulation fixture selector the ring balancing asks):
    /// a ring already within the allowed pressure difference keeps the valve's Kv; else the valve is to take up the
    /// ring's spare regulation pressure less a tenth to nine tenths of the allowance, and its Kv is the one that gives
    /// that loss at its flow, within what the catalogue valve can do (at the nearest end of its range), or, when it cannot,
    /// the valve is changed for a catalogue valve of the same kind that can, one that reaches above the loss first.
    /// </summary>
    public sealed class BalancingValveSelectionTests
    {
        // 300 kg/h through the valve; the ring has 10 kPa to spare at 20 per cent off, 15 per cent allowed:
        // the valve's loss is to rise from 2 kPa to between 5.25 and 11.25 kPa
        private readonly IFixturePressureLossAndKvCalculator _kv = new FixturePressureLossAndKvCalculator();
        private readonly IHeatingCirculatingRing _ring = Mock.Of<IHeatingCirculatingRing>(r =>
            r.PreassureDiff == 20 && r.RegulationPreassureDiff == 10000 && r.RegulationPreassureDiffInkPa == 10);

        [Fact]
        public void A_valve_takes_the_kv_of_its_target_loss_within_its_range_or_is_changed_for_one_that_reaches_it()
        {
            var noCatalogue = Valve(null);
            var narrow = Valve(new DbValve { DbId = 1, MaxKv = 3, MinKv = 0.5, MinPreassure = 0.5, MaxPreassure = 8 });
            var tooSmall = new DbValve { DbId = 2, MaxKv = 3, MinKv = 0.5, MinPreassure = 0.5, MaxPreassure = 4 };
            var changed = Valve(tooSmall);
            var catalogue = new Mock<IDbFixtureAutoSelector>();
            var reachesAbove = new DbValve { DbId = 7, MaxKv = 3, MinKv = 0.5, MinPreassure = 0.5, MaxPreassure = 30 };
            var nearer = new DbValve { DbId = 8, MaxKv = 3, MinKv = 0.5, MinPreassure = 0.5, MaxPreassure = 9 };
            catalogue.Setup(c => c.SelectSuitableFixtures(tooSmall)).Returns(new DbFixture[] { nearer, null, tooSmall, reachesAbove });
            var selector = new HeatingRegulationFixtureAutoSelector(catalogue.Object, _kv);

            double kvForUpperLoss = _kv.CalculateKv(300, 11.25);
            foreach (var valve in new[] { noCatalogue, narrow, changed })
            {
                selector.AutoSelectFixture(valve.Object, _ring, 15);
            }

            Assert.Equal(kvForUpperLoss, noCatalogue.Object.RealKv, 9);
            // the narrow valve cannot lose more than 8 kPa: it is set there
            Assert.Equal(_kv.CalculateKv(300, 8), narrow.Object.RealKv, 9);
            Assert.NotEqual(kvForUpperLoss, narrow.Object.RealKv);
            Assert.Equal(7, changed.Object.Fixture.DbId);
            Assert.Equal(kvForUpperLoss, changed.Object.RealKv, 9);
        }

        [Fact]
        public void A_ring_within_the_allowance_keeps_a_valve_whose_loss_is_right()
        {
            var valve = Valve(null, correct: true);
            var within = Mock.Of<IHeatingCirculatingRing>(r => r.PreassureDiff == 10 && r.RegulationPreassureDiff == 5000);

            new HeatingRegulationFixtureAutoSelector(Mock.Of<IDbFixtureAutoSelector>(), _kv).AutoSelectFixture(valve.Object, within, 15);

            Assert.Equal((1.5, 1.5), (valve.Object.CalculatedKv, valve.Object.RealKv));
        }

        private static Mock<IHeatingCalcRegulationFixtureModelObject> Valve(DbFixture db, bool correct = false)
        {
            var valve = new Mock<IHeatingCalcRegulationFixtureModelObject>();
            valve.SetupProperty(v => v.RealKv, 1.5);
            valve.SetupProperty(v => v.CalculatedKv);
            valve.SetupGet(v => v.RealPressureLoss).Returns(2);
            valve.SetupGet(v => v.CoolantFlow).Returns(300);
            valve.SetupGet(v => v.CorrectRealPreassureLoss).Returns(correct);
            valve.SetupGet(v => v.DbFixture).Returns(db);
            var model = new TbFixtureElementModel(Mock.Of<IAcadObject>(), Mock.Of<IBuildingModelObjectViewCreator>()) { DbId = db?.DbId ?? -1 };
            valve.SetupGet(v => v.Fixture).Returns(model);
            return valve;
        }
    }
}
