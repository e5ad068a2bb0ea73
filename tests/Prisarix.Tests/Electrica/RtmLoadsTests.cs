using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Xunit;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The RTM load calculation of a distribution point (RtmData, whose totals and records the RTM view and the RTM report
    /// show): the effective number of consumers is Pn²/ΣnPs², cut to a whole number above 4; a point under a master RTM
    /// result takes the master's Kp, board type and list choice; under a board of one input (table 1 of the RTM, whose
    /// board type the calculation factory marks OneInput) its reactive power is raised by 1.1 while the master's effective
    /// number is at most 10, under a transformer's buses (two inputs, table 2) it follows Kp; the installed power sums the
    /// main and the brief list.
    /// </summary>
    public sealed class RtmLoadsTests
    {
        [Fact]
        public void A_point_under_a_master_takes_its_kp_and_board_rules_and_cuts_the_effective_number_above_four()
        {
            // A board of one input, as the calculation factory marks it: the 1.1 reactive factor (the master's Nef is 1).
            var point = CalculateUnder(BusShellTypeEnum.OneInput);

            var total = (RtmResult)point.TotalResult;
            Assert.False(total.IsBriefEquipmentResult);
            Assert.Equal(6, point.TotalRecords.Count);
            Assert.Equal(170, total.Pinstn, 9);
            Assert.Equal(0.5, total.Ki, 9);
            Assert.Equal(5, total.Nef);
            Assert.Equal(35, total.Pp, 9);
            Assert.Equal(1.1 * 35 * 0.75, total.Qp, 9);
            Assert.Equal(10, total.Pa, 9);
            Assert.Equal(1.1 * 10 * 0.75, total.Qa, 9);
            var sp = Math.Sqrt(35 * 35 + Math.Pow(1.1 * 35 * 0.75, 2));
            Assert.Equal(35 / sp, total.CosPhi, 9);
            Assert.Equal(sp * 1000 / (VoltageData.U380 * Math.Sqrt(3)), total.Ip, 6);

            point.SetTotalResults();
            Assert.Equal(35, point.Pcalc, 9);
            Assert.Equal(0.5, point.Kc, 9);
            Assert.Equal(170, point.Pinst, 9);

            // A transformer's buses (two inputs): the reactive power follows Kp alone.
            Assert.Equal(35 * 0.75, CalculateUnder(BusShellTypeEnum.TwoInput).TotalResult.Qp, 9);
        }

        // Five 10 kW three-phase consumers and one 20 kW on phase A in the main list, one of 100 kW in the brief list, under a
        // master result of the given board type (its lists are empty: Kp 1, Nef 1).
        private static RtmData CalculateUnder(BusShellTypeEnum masterBoard)
        {
            var master = new RtmData
            {
                BusShellTypeMode = masterBoard, RtmEquipment = new List<ElConsumerData>(), RtmBriefEquipment = new List<ElConsumerData>()
            };
            master.Calculate(PhaseCountEnum.THREE, new PcResult());
            var root = new Mock<IPowerCalcData>();
            var point = new RtmData
            {
                RtmEquipment = Enumerable.Range(1, 5).Select(i => Consumer("М" + i, 10, ElPhaseEnum.ABC))
                    .Append(Consumer("Н1", 20, ElPhaseEnum.A)).ToList(),
                RtmBriefEquipment = new List<ElConsumerData> { Consumer("К1", 100, ElPhaseEnum.B) },
            };
            point.SetRootResult(root.Object);
            root.Setup(r => r.GetMasterResultItem(point)).Returns(master);
            point.Calculate(PhaseCountEnum.THREE, new PcResult());
            return point;
        }

        // A consumer of the RTM list: its technological equipment names it, half its power is used (Ki 0.5), cos φ 0.8.
        private static ElConsumerData Consumer(string label, double pnom, ElPhaseEnum phase)
        {
            var equipment = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>()) { NameTe = "ТО", Label = label };
            return new ElConsumerData(Mock.Of<IGxlSetter>(), new ElConsumerDataContainer())
            {
                TechEquip = equipment, Pnom = pnom, Ki = 0.5, CosPhi = 0.8, Phase = phase
            };
        }
    }
}
