using System;
using System.Collections;
using System.Collections.Generic;
using Moq;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.PcCalc;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Xunit;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The last step of a supply object's load calculation (ElPowerCalculator asks the calculation factory,
    /// EsnPowerCalcFactory, to check the largest consumer): when that consumer's rated current exceeds the design current
    /// by more than 0.2 % the result is taken from it alone, its power divided by its efficiency, three times the power
    /// of a consumer bound to one phase of a three-phase object (not of a three-phase consumer), with the demand factor 1.
    /// </summary>
    public sealed class MaxConsumerLoadTests
    {
        [Fact]
        public void The_largest_consumer_decides_above_the_design_current_and_only_a_one_phase_consumer_counts_three_times()
        {
            var factory = new EsnPowerCalcFactory(Mock.Of<IProjectSettingService>(), Mock.Of<IElPowerCalculator>(), Mock.Of<IAcadNetFactory>());

            var near = Data(Consumer(ElPhaseEnum.A, 5, kpd: 0.8, inom: 100.1), icalc: 100);
            factory.CheckMaxConsumer(near);
            Assert.False(near.CalcOnMaxConsumer);
            Assert.Equal(0.7, near.Kc);
            Assert.Equal(100, near.IcalcResult);

            var onePhase = Data(Consumer(ElPhaseEnum.A, 5, kpd: 0.8, inom: 100.3), icalc: 100);
            factory.CheckMaxConsumer(onePhase);
            Assert.True(onePhase.CalcOnMaxConsumer);
            Assert.Equal(18.75, onePhase.PcalcResult, 9);
            Assert.Equal(18.75 * 0.75, onePhase.QcalcResult, 9);
            Assert.Equal(100.3, onePhase.IcalcResult);
            Assert.Equal(0.8, onePhase.CosPhiResult);
            Assert.Equal(1, onePhase.Kc);

            var threePhase = Data(Consumer(ElPhaseEnum.ABC, 10, kpd: 1, inom: 50), icalc: 20);
            factory.CheckMaxConsumer(threePhase);
            Assert.True(threePhase.CalcOnMaxConsumer);
            Assert.Equal(10, threePhase.PcalcResult, 9);
        }

        // The normal winter calculation of a three-phase feeder whose groups gave the design current, demand factor 0.7.
        [Fact]
        public void Reserves_of_equipment_that_is_not_in_the_calculation_are_not_taken_as_reserving_it()
        {
            // Two reserves name the equipment 7, which is not among the consumers: neither is left out as a found reserve.
            ElConsumerData Reserve() => new ElConsumerData(Mock.Of<IGxlSetter>(), new ElConsumerDataContainer())
            {
                TechEquip = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>())
                {
                    PurposeWorkMode = PurposeWorkEnum.RESERVE, ReservedList = "7",
                },
            };
            var (first, second) = (Reserve(), Reserve());
            var children = new List<IItem> { first, second };
            var collection = new Mock<IItemCollection<IItem>>();
            collection.As<IEnumerable>().Setup(c => c.GetEnumerator()).Returns(() => children.GetEnumerator());

            ReserveEquipmentDetector.Detect(collection.Object);

            Assert.False(first.IsReservedEquipFound);
            Assert.False(second.IsReservedEquipFound);
        }

        private static PcData Data(IConsumerData largest, double icalc)
        {
            var fider = new Mock<IElSupplyObject>();
            fider.SetupGet(f => f.PhaseCount).Returns(PhaseCountEnum.THREE);
            var data = new PcData(fider.Object, default(SpBuildingT11), BuildingTypeEnum.DEFAULT, 1, PowerCalculationMode.Normal,
                PowerCalculationSeason.Winter, ElPowerCalculator.CalcMode.NORMAL) { Icalc = icalc, Kc = 0.7 };
            data.SetMaxConsumer(largest);
            return data;
        }

        private static IConsumerData Consumer(ElPhaseEnum phase, double pnom, double kpd, double inom)
        {
            var consumer = new Mock<IConsumerData>();
            consumer.SetupGet(c => c.Phase).Returns(phase);
            consumer.SetupGet(c => c.Pnom).Returns(pnom);
            consumer.SetupGet(c => c.Kpd).Returns(kpd);
            consumer.SetupGet(c => c.Inom).Returns(inom);
            consumer.SetupGet(c => c.CosPhi).Returns(0.8);
            consumer.SetupGet(c => c.TgPhi).Returns(0.75);
            return consumer.Object;
        }
    }
}
