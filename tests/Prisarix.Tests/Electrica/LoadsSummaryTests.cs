using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Xunit;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The closing rows of a feeder in the RTM view and the power report (ElLoadsViewHelper.GetCalcSummary): a phase
    /// imbalance at or above the limit makes the most loaded phase the determining criterion and the total its load; the
    /// largest consumer is shown three times over when it is bound to one phase of a three-phase line (not when it is
    /// three-phase), and it becomes the final criterion once the calculation was taken from it.
    /// </summary>
    public sealed class LoadsSummaryTests
    {
        [Fact]
        public void An_imbalanced_feeder_is_summed_by_its_most_loaded_phase_unless_its_largest_consumer_decides()
        {
            // 10 kW on all phases and 6 kW on phase A: A carries 9.33 kW, B and C 3.33 kW each.
            var data = Feeder(Largest(ElPhaseEnum.ABC, 10));
            Assert.True(data.PhaseDisbalance >= data.MaxPhaseDisbalance);

            var rows = ElLoadsViewHelper.GetCalcSummary<RtmDisbRecord>(data);

            Assert.Contains(rows, r => r.Name == Criterion(ElectricaCoreLocalizationDictionary.НаиболееЗагруженнаяФаза));
            Assert.False(LargestRow(rows).IsTriple);
            Assert.EndsWith("\"" + EnumManager.GetStringValue(typeof(CalcCriterion), CalcCriterion.MostLoadedPhase) + "\"", rows[rows.Count - 3].Name);
            Assert.Equal(3 * (10 / 3.0 + 6), rows[rows.Count - 2].Pp, 9);
            Assert.Equal(data.PcalcPhase, rows[rows.Count - 2].Pp, 9);

            var onePhase = Feeder(Largest(ElPhaseEnum.A, 6));
            onePhase.CalcOnMaxConsumer = true;
            onePhase.PcalcMaxConsumer = 18;
            rows = ElLoadsViewHelper.GetCalcSummary<RtmDisbRecord>(onePhase);
            Assert.True(LargestRow(rows).IsTriple);
            Assert.Contains(rows, r => r.Name == Criterion(ElectricaCoreLocalizationDictionary.НаиболееМощныйЭП));
            Assert.EndsWith("\"" + EnumManager.GetStringValue(typeof(CalcCriterion), CalcCriterion.MostPowerfulConsumer) + "\"", rows[rows.Count - 3].Name);
            Assert.Equal(18, rows[rows.Count - 2].Pp, 9);
        }

        private static string Criterion(ElectricaCoreLocalizationDictionary name) =>
            ElectricaCoreLocalizationDictionary.ОпределяющийКритерий.GetLocalizedString() + ": " + name.GetLocalizedString();

        // The row after the heading of the largest consumer.
        private static RtmDisbRecord LargestRow(List<RtmDisbRecord> rows) =>
            rows[rows.FindIndex(r => r.Name == ElectricaCoreLocalizationDictionary.НаиболееМощныйЭП.GetLocalizedString()) + 1];

        // A three-phase feeder's calculation over one group of the two consumers, with its largest consumer.
        private static PcData Feeder(ElConsumerData largest)
        {
            var root = new Mock<IPowerCalcData>();
            root.Setup(r => r.GetMasterResultItem(It.IsAny<PcResult>())).Returns(new PcResult { Kc = 1 });
            var group = new PcResult();
            group.SetRootResult(root.Object);
            group.Calculate(false, new List<IItem> { Consumer(ElPhaseEnum.ABC, 10), Consumer(ElPhaseEnum.A, 6) }, PhaseCountEnum.THREE);
            var data = new PcData(Mock.Of<IElSupplyObject>(), default(SpBuildingT11), BuildingTypeEnum.DEFAULT, 1, PowerCalculationMode.Normal,
                PowerCalculationSeason.Winter, ElPowerCalculator.CalcMode.NORMAL);
            data.Calculate(new List<PcResult> { group }, PhaseCountEnum.THREE);
            data.SetMaxConsumer(largest);
            return data;
        }

        private static ElConsumerData Largest(ElPhaseEnum phase, double pnom) =>
            new ElConsumerData(Mock.Of<IGxlSetter>(), new ElConsumerDataContainer())
            {
                TechEquip = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>()) { NameTe = "ТО", Label = "1" },
                Pnom = pnom, CosPhi = 1, Kpd = 1, Phase = phase,
            };

        private static IConsumerData Consumer(ElPhaseEnum phase, double pnom)
        {
            var consumer = new Mock<IConsumerData>();
            consumer.SetupGet(c => c.Phase).Returns(phase);
            consumer.SetupGet(c => c.Pnom).Returns(pnom);
            consumer.SetupGet(c => c.CosPhi).Returns(1);
            consumer.SetupGet(c => c.Kpd).Returns(1);
            return consumer.Object;
        }
    }
}
