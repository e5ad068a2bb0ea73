using System;
using System.Collections.Generic;
using Moq;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Studio.Tree;
using Xunit;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The load calculation of a board's groups (PcResult, which every group, subgroup and supply result of the power
    /// calculation derives from): the demand factor applies to the working consumers' power, the current comes from the
    /// apparent power at the schema's voltage, and a phase imbalance above the limit switches the result to three times the
    /// most loaded phase.
    /// </summary>
    public sealed class PowerLoadTests
    {
        [Fact]
        public void A_three_phase_group_takes_its_demand_factor_current_and_imbalance_from_its_consumers()
        {
            var group = Result(kc: 0.8);
            var consumers = new List<IItem>
            {
                Consumer(ElPhaseEnum.ABC, 10, 0.8), Consumer(ElPhaseEnum.A, 3, 1), Consumer(ElPhaseEnum.B, 2, 1),
                Consumer(ElPhaseEnum.C, 4, 1, leftOut: true)
            };

            group.Calculate(false, consumers, PhaseCountEnum.ThreePhaseAndZeroDivided);

            Assert.Equal(19, group.Pinst, 9);
            Assert.Equal(15, group.Pinst_work, 9);
            Assert.Equal(12, group.Pcalc, 9);
            Assert.Equal(6, group.Qcalc, 9);
            Assert.Equal(12 / Math.Sqrt(180), group.CosPhi, 9);
            Assert.Equal(Math.Sqrt(180) * 1000 / (380 * Math.Sqrt(3)), group.Icalc, 6);
            // Phases: A 2.4 + 8/3 kW, C 8/3 kW, each with 2 kvar of the three-phase load; A is the most loaded.
            var sa = Math.Sqrt(Math.Pow(2.4 + 8 / 3.0, 2) + 4);
            var sc = Math.Sqrt(Math.Pow(8 / 3.0, 2) + 4);
            Assert.Equal((sa - sc) / sa * 100, group.PhaseDisbalance, 6);
            Assert.Equal(3 * (2.4 + 8 / 3.0), group.PcalcResult, 9);
            Assert.Equal(group.IcalcPhase, group.IcalcResult);
        }

        [Fact]
        public void A_single_phase_group_keeps_its_consumers_power_factor_whatever_its_demand_factor()
        {
            var group = Result(kc: 0.5);

            group.Calculate(false, new List<IItem> { Consumer(ElPhaseEnum.A, 4, 0.8), Consumer(ElPhaseEnum.A, 4, 0.8) },
                PhaseCountEnum.ONE);

            Assert.Equal(4, group.Pcalc, 9);
            Assert.Equal(3, group.Qcalc, 9);
            Assert.Equal(0.8, group.CosPhi, 9);
            Assert.Equal(5000 / 220.0, group.Icalc, 6);
            Assert.Equal(0, group.PhaseDisbalance);
        }

        [Fact]
        public void A_boards_total_weights_the_groups_demand_factors_by_their_working_power()
        {
            var lighting = Result(kc: 0.8);
            lighting.Calculate(false, new List<IItem> { Consumer(ElPhaseEnum.ABC, 10, 1) }, PhaseCountEnum.THREE);
            var power = Result(kc: 0.6);
            power.Calculate(false, new List<IItem> { Consumer(ElPhaseEnum.ABC, 30, 1) }, PhaseCountEnum.THREE);

            var board = new PcResult();
            board.Calculate(new List<PcResult> { lighting, power }, PhaseCountEnum.THREE);

            Assert.Equal(40, board.Pinst, 9);
            Assert.Equal(0.65, board.Kc, 9);
            Assert.Equal(26, board.Pcalc, 9);
            Assert.Equal(26000 / (380 * Math.Sqrt(3)), board.Icalc, 6);
            Assert.Equal(0, board.PhaseDisbalance, 9);
        }

        [Fact]
        public void A_boards_total_takes_a_groups_compensation_off_once()
        {
            var group = Result(kc: 1);
            group.Calculate(false, new List<IItem> { Consumer(ElPhaseEnum.ABC, 10, 0.8, qnom: 4.5) }, PhaseCountEnum.THREE);

            var board = new PcResult();
            board.Calculate(new List<PcResult> { group }, PhaseCountEnum.THREE);

            Assert.Equal(3, group.Qcalc, 9);
            Assert.Equal(3, board.Qcalc, 9);
            Assert.Equal(3, board.QcalcPhase, 9);
        }

        private static PcResult Result(double kc)
        {
            var root = new Mock<IPowerCalcData>();
            root.Setup(r => r.GetMasterResultItem(It.IsAny<PcResult>())).Returns(new PcResult { Kc = kc });
            var result = new PcResult();
            result.SetRootResult(root.Object);
            return result;
        }

        private static IConsumerData Consumer(ElPhaseEnum phase, double pnom, double cosPhi, bool leftOut = false, double qnom = 0)
        {
            var consumer = new Mock<IConsumerData>();
            consumer.SetupGet(c => c.Phase).Returns(phase);
            consumer.SetupGet(c => c.Pnom).Returns(pnom);
            consumer.SetupGet(c => c.Qnom).Returns(qnom);
            consumer.SetupGet(c => c.CosPhi).Returns(cosPhi);
            consumer.SetupGet(c => c.TgPhi).Returns(Math.Sqrt(1 - cosPhi * cosPhi) / cosPhi);
            consumer.SetupGet(c => c.Kpd).Returns(1);
            consumer.Setup(c => c.GetIsNotUseInCalculation(It.IsAny<PowerCalculationMode>(), It.IsAny<PowerCalculationSeason>()))
                .Returns(leftOut);
            return consumer.Object;
        }
    }
}
