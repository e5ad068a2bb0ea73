using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire-proof cable line check of the OPS root check (its fire-proof group), which works only while the project
    /// lays cables by fire-proof lines: a loop of a fire protection system whose route has a stretch of length 50 or more in a
    /// plain canal (one of no fire-proof line) is an error naming its panel and loop, with the traces of those stretches;
    /// a shorter stretch passes, a loop of another system may use plain canals, star loops are not counted, and with the
    /// mode off nothing is.
    /// </summary>
    public sealed class FireProofCableCheckTests
    {
        [Fact]
        public void A_fire_loop_routed_far_through_a_plain_canal_is_an_error_only_in_the_fire_proof_mode()
        {
            var net = new OpsNet();
            var canal = new ScsCanal(net.Net.Object, Mock.Of<Prisarix.Settings.ISettingsService>());
            var longTrace = Trace(canal);
            var panel = OpsNet.Of<IConsumerControlDevice>();
            panel.As<IOpsDevice>().SetupGet(d => d.Label).Returns("ППК1");
            var longLoop = Loop(net, panel.Object, "ШС1", fire: true, OpsSlotSocketConnectionType.Cable, (60, longTrace));
            panel.SetupGet(p => p.SlotSockets).Returns(new List<IOpsSlotSocket>
            {
                longLoop,
                Loop(net, panel.Object, "ШС2", fire: true, OpsSlotSocketConnectionType.Cable, (49, Trace(canal))),
                Loop(net, panel.Object, "ШС3", fire: false, OpsSlotSocketConnectionType.Cable, (60, Trace(canal))),
                Loop(net, panel.Object, "ШС4", fire: true, OpsSlotSocketConnectionType.Star, (60, Trace(canal))),
            });
            net.Net.Setup(n => n.GetNodes<IConsumerControlDevice>()).Returns(new List<IConsumerControlDevice> { panel.Object });
            bool mode = OpsBusBuilder.IsTraceFireProofMode;
            try
            {
                OpsBusBuilder.IsTraceFireProofMode = false;
                var off = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsFireProofCableBusCheck");
                Assert.Equal(0, off.CountSuccObject + off.CountErrorObject);

                OpsBusBuilder.IsTraceFireProofMode = true;
                var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsFireProofCableBusCheck");

                Assert.Equal(2, check.CountSuccObject);
                Assert.Equal(1, check.CountErrorObject);
                var error = Assert.Single(check.ErrorList);
                Assert.Same(longTrace, error.ErrorObject.Single());
                Assert.Contains("ППК1", error.ErrorMsg);
                Assert.Contains("ШС1", error.ErrorMsg);
            }
            finally
            {
                OpsBusBuilder.IsTraceFireProofMode = mode;
            }
        }

        private static IAcadObject Trace(IScsCanal canal)
        {
            var trace = OpsNet.Of<IScsWireTraceSegment>();
            trace.As<IAcadNode>();
            trace.SetupGet(t => t.Canal).Returns(canal);
            return trace.Object;
        }

        private static IOpsSlotSocket Loop(OpsNet net, IAcadObject panel, string name, bool fire, OpsSlotSocketConnectionType connection,
            params (double Length, IAcadObject Trace)[] stretches)
        {
            var route = new BusSegmentItem(net.Net.Object, 1, name);
            route.Segments.AddRange(stretches.Select(stretch =>
            {
                var segment = OpsNet.Of<ITraceSegment>();
                segment.SetupProperty(s => s.SegmentLength, stretch.Length);
                segment.SetupGet(s => s.RealTrace).Returns(stretch.Trace);
                return segment.Object;
            }));
            var root = OpsNet.Of<IBusMainPointItem>();
            root.SetupGet(r => r.BusSegments).Returns(new[] { route });
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(l => l.Name).Returns(name);
            loop.SetupGet(l => l.IsFireProtectSystem).Returns(fire);
            loop.SetupGet(l => l.ConnectionType).Returns(connection);
            loop.SetupGet(l => l.BusNet).Returns(Mock.Of<IOpsBusNet>(b => b.RootItem == root.Object));
            loop.Setup(l => l.GetParent<IConsumerControlDevice>()).Returns(panel);
            return loop.Object;
        }
    }
}
