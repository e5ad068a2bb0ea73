/*
 * Builds a HeatingCirculatingRing from mocked devices alternating with pipe traces, lets it number
 * sections and spread device coefficients, then formats it through SmallHydralicRingRecord. The
 * current culture is set to invariant and restored in finally, because the row holds formatted
 * strings whose decimal separator depends on that culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The rows of the heating report of small circulating rings: a calculated ring numbers its pipe sections (a new
    /// number where the flow or the pipe changes, earlier rings' numbers kept), spreads each device's local resistance
    /// over the pipes beside it, and its row gives the sections, length, losses and stand pipes.
    /// </summary>
    public sealed class SmallRingsReportTests
    {
        [Fact]
        public void A_rings_row_lists_its_numbered_sections_its_length_and_its_losses_in_kilopascals()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var a = Pipe(1);
                var b = Pipe(2);
                // The arguments are flow, pipe, length, friction loss, local loss and stand pipe
                // name. t1 and t2 share flow and pipe, so they share a section. t3 changes both,
                // so it opens a new one.
                var t1 = Trace(100, a, 10.4, 1000, 200, "St1");
                var t2 = Trace(100, a, 5, 500, 100, "St1");
                var t3 = Trace(50, b, 3, 300, 0, "St2");
                var t4 = Trace(50, b, 2, 200, 0, null);
                // t4 already carries section 5, as an earlier ring would leave it, and the ring is
                // expected to keep that number.
                t4.Object.Section = 5;
                var ring = new HeatingCirculatingRing(new[]
                {
                    Device(6), t1.Object, Device(4), t2.Object, Device(2), t3.Object, Device(0), t4.Object,
                }, false) { PreassureDiff = 1234.567 };

                // Starting from 1, the ring gives 1 to t1 and t2 and 2 to t3, and the call returns
                // 2.
                Assert.Equal(2, ring.CreateSegments(1));

                Assert.Equal(new[] { 1, 1, 2, 5 }, new[] { t1, t2, t3, t4 }.Select(t => t.Object.Section));
                // the first device's resistance goes to the pipe after it, the others' half to each neighbour
                Assert.Equal(new[] { 8.0, 3, 1, 0 }, new[] { t1, t2, t3, t4 }.Select(t => t.Object.CoefficientsOfLocalResistanceSum));
                // Spread coefficients: t1 = 6 + 4/2 = 8, t2 = 4/2 + 2/2 = 3, t3 = 2/2 + 0/2 = 1,
                // t4 = 0/2 = 0. Section 1 merges t1 and t2: length 10.4 + 5 = 15.4, losses 1200 +
                // 600 = 1800, coefficients 8 + 3 = 11.
                var first = ring.Segments.First();
                Assert.Equal((15.4, 1800.0, 11.0), (first.Length, first.PressureLossSum, first.CoefficientsOfLocalResistanceSum));

                var row = new SmallHydralicRingRecord(ring);

                // Every section of the ring is listed, the kept 5 included, joined by commas
                // without spaces.
                Assert.Equal("1,2,5", row.Sections);
                // Total length 10.4 + 5 + 3 + 2 = 20.4 m, shown as 20.
                Assert.Equal("20", row.Length);
                // Total loss 1200 + 600 + 300 + 200 = 2300 Pa, shown in kilopascals as 2.3.
                Assert.Equal("2.3", row.PreassureLoss);
                // Average loss per metre: 2300 / 20.4 ≈ 112.7, shown as 113.
                Assert.Equal("113", row.AveragePreassureLoss);
                // Two decimals are kept: 1234.567 becomes 1234.57.
                Assert.Equal("1234.57", row.PreassureDiff);
                // Each stand pipe name appears once, joined by a comma and a space, and t4's null
                // name is left out.
                Assert.Equal("St1, St2", row.StandPipes);
                Assert.False(string.IsNullOrEmpty(row.Name));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static IDbPipe Pipe(int id) => Mock.Of<IDbPipe>(p => p.DbId == id);

        private static IHeatingCalcModelObject Device(double coefficient) =>
            Mock.Of<IHeatingCalcModelObject>(d => d.LocalResistanceCoefficient == coefficient);

        private static Mock<IHeatingCalcTraceModelObject> Trace(double flow, IDbPipe pipe, double length, double friction,
                                                                 double local, string standPipe)
        {
            var trace = new Mock<IHeatingCalcTraceModelObject>();
            // Section and CoefficientsOfLocalResistanceSum start unset and are written by the
            // ring; CoolantFlow is settable with the given flow.
            trace.SetupProperty(t => t.Section);
            trace.SetupProperty(t => t.CoefficientsOfLocalResistanceSum);
            trace.SetupProperty(t => t.CoolantFlow, flow);
            trace.SetupGet(t => t.Pipe).Returns(pipe);
            trace.SetupGet(t => t.Length).Returns(length);
            trace.SetupGet(t => t.PressureLossToFriction).Returns(friction);
            trace.SetupGet(t => t.PressureLossToLocalResistance).Returns(local);
            // The sum is friction plus local loss, which is what the segment totals and the row's
            // loss add up.
            trace.SetupGet(t => t.PressureLossSum).Returns(friction + local);
            // The row reads the stand pipe name through TraceSegment, so each trace gets its own
            // TubeModel built with the pipe's id.
            var tube = new TubeModel(default(GlobalId), Mock.Of<IBuildingModelObjectViewCreator>(), pipe.DbId) { StandPipeName = standPipe };
            trace.SetupGet(t => t.TraceSegment).Returns(tube);
            return trace;
        }
    }
}
