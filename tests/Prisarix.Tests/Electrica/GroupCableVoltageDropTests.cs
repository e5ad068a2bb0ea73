using System;
using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The cables of a group line as the group net lists them (ElGroupCable, summed along a run by ElGroupCableArr): a
    /// cable's length takes the project's margin and the leaf segment's extra length and is rounded up at the end of its
    /// run, and its voltage drop is I·(R·cosφ + X·sinφ)·L over the voltage, with √3 for a three-phase line, 2 for a
    /// single-phase one, divided among parallel cables.
    /// </summary>
    public sealed class GroupCableVoltageDropTests
    {
        [Fact]
        public void A_cables_length_takes_margin_and_extra_length_and_its_drop_follows_the_phase_count_and_parallel_cables()
        {
            var lengths = new Mock<IElCableAddLengthService>();
            lengths.Setup(s => s.GetAddLength(It.IsAny<IAcadObject>())).Returns(2);
            lengths.Setup(s => s.GetCableSafeCoef()).Returns(5);
            lengths.Setup(s => s.GetPowerCableRoundCoef(It.IsAny<ElGroupNet>())).Returns(5);
            ElGroupCable.CableInfoService = lengths.Object;
            try
            {
                var last = Cable(12000, leaf: true);
                var inner = Cable(8000, leaf: false);
                Assert.Equal(12 * 1.05 + 2, last.CableLength, 9);
                Assert.Equal(8 * 1.05, inner.CableLength, 9);
                last.CalculateRoundDelta(last.CableLength);
                Assert.Equal(15, last.CableLength, 9);

                // 20 A at cos φ 0.8 over 15 m of a cable of 7.41 + j0.1 Ω/km.
                var drop = 20 * (7.41 * 0.8 + 0.1 * 0.6) * 15;
                last.CalcThisDeltaU();
                Assert.Equal(drop * Math.Sqrt(3) / 3800, last.DeltaU, 9);
                last.CalcThisDeltaU(15, 2);
                Assert.Equal(drop * Math.Sqrt(3) / 3800 / 2, last.DeltaU, 9);
                last.IsOnePhaseLoad = true;
                last.WorkDeltaU = 220;
                last.CalcThisDeltaU();
                Assert.Equal(drop * 2 / 2200, last.DeltaU, 9);

                inner.CalcThisDeltaU();
                var run = new ElGroupCableArr(new List<EtConnNetItem>
                {
                    new EtConnNetItem { PropertyObject = inner }, new EtConnNetItem { PropertyObject = last }
                });
                Assert.Equal(inner.DeltaU + last.DeltaU, run.DeltaU, 9);
                Assert.Equal(8 * 1.05 + 15, run.CableLengthProp, 9);
            }
            finally
            {
                ElGroupCable.CableInfoService = null;
            }
        }

        /// <summary>
        /// A line has at least one cable in parallel (WireDuplicateModeTool, which the drop and the load current divide by),
        /// and a line with no conductors traced yet counts all its cables.
        /// </summary>
        [Fact]
        public void A_line_has_at_least_one_parallel_cable_and_one_without_traced_conductors_counts_all()
        {
            var wire = Mock.Of<IElWire>(w => w.ConductorsNumberL == 1 && w.ConductorsNumberPEN == 1);
            Assert.Equal(1, WireDuplicateModeTool.GetParallelThreadCount(5, wire, 2));
            Assert.Equal(2, WireDuplicateModeTool.GetParallelThreadCount(0, wire, 2));
        }

        private static ElGroupCable Cable(double lengthMm, bool leaf)
        {
            var segment = new Mock<ITraceSegment>();
            segment.SetupGet(s => s.Length).Returns(lengthMm);
            segment.SetupGet(s => s.IsLeafObjectSegment).Returns(leaf);
            return new ElGroupCable
            {
                ItemObject = segment.Object, CableR = 7.41, CableX = 0.1, WorkDeltaU = 380, IcalcNormal = 20, CosPhiNormal = 0.8
            };
        }
    }
}
