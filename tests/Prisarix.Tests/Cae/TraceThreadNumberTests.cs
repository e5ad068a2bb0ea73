using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The electrical retracing of a feeder's cables into the cable traces (ElCanalWireTracer): each trace lists the
    /// power cables of its segments again and counts its conductors for the thread marks drawn on it. The cables have no
    /// catalogue wire, so they count their threads and are listed with the shared empty wire (no database is open): the
    /// test puts one there and back, in the collection of the SCS laying test.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class TraceThreadNumberTests
    {
        [Fact]
        public void A_trace_counts_the_conductors_of_its_busiest_segment_not_of_its_last()
        {
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire());
            try
            {
                var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
                var trace = new ScsTrace(net);
                // Two four-core cables run along the first segment; one branches off at the node between, one runs on.
                trace.ContentList.Add(Segment(net, 0, Cable(net), Cable(net)));
                trace.ContentList.Add(Segment(net, 1, Cable(net)));

                typeof(ElCanalWireTracer).GetMethod("FillTraceWireInfo", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new ElCanalWireTracer(Mock.Of<IScsCanalFillerService>()), new object[] { trace });

                Assert.Equal(8, trace.ThreadNumber);
            }
            finally
            {
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        private static TraceSegment Segment(IAcadNet net, int id, params ElGroupCable[] cables)
        {
            var segment = new TraceSegment(net) { SegmentId = id };
            var container = new ScsCableContainer();
            container.SegmentCabels.AddRange(cables);
            segment.Content<WireTraceSegmentData>().CabelContainers.Add(container);
            return segment;
        }

        private static ElGroupCable Cable(IAcadNet net) => new ElGroupCable
        {
            CableRef = new ScsDbCableRef(net) { ThreadData = { 1, 2, 3, 4 } },
            Cabel = new ElCabelRecord(),
        };
    }
}
