using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.CheckModule;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The trace connection check of the OPS root check: while the project routes cables along the drawn traces (the
    /// precise method, the default), a device that needs a trace connection and reaches no trace node of the drawing is an
    /// error and one that does passes (devices needing none are not counted); with lengths estimated by formula it checks
    /// nothing.
    /// </summary>
    public sealed class TraceConnectionCheckTests
    {
        [Fact]
        public void A_device_reaching_no_trace_is_an_error_only_while_cables_follow_the_traces()
        {
            var net = new OpsNet();
            var iterator = new Mock<IWoHLGraphIterator>();
            net.Net.SetupGet(n => n.WoHlGraphIterator).Returns(iterator.Object);
            var connected = Device(net, 1, needsTrace: true);
            // without an id: an error's object with one is named by its drawing sheet, which asks the open project
            var loose = Device(net, 0, needsTrace: true);
            Device(net, 3, needsTrace: false);
            var node = new GlobalId(default, 100);
            iterator.Setup(i => i.GetMainObjectNode(out node, connected.AcId));
            var unset = default(GlobalId);
            iterator.Setup(i => i.GetMainObjectNode(out unset, loose.AcId));
            var method = OpsBusBuilder.TraceRoutingMethod;
            try
            {
                OpsBusBuilder.TraceRoutingMethod = TraceRoutingMethodEnum.Precise;
                var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsObjectConnectedWithTraceCheck");
                Assert.Equal(1, check.CountSuccObject);
                Assert.Equal(1, check.CountErrorObject);
                Assert.Same(loose, check.ErrorList.Single().ErrorObject.Single());

                OpsBusBuilder.TraceRoutingMethod = TraceRoutingMethodEnum.Estimation;
                check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsObjectConnectedWithTraceCheck");
                Assert.Equal(0, check.CountSuccObject + check.CountErrorObject);
            }
            finally
            {
                OpsBusBuilder.TraceRoutingMethod = method;
            }
        }

        private static AcadVerticalTraceObject Device(OpsNet net, int id, bool needsTrace)
        {
            var device = new Mock<AcadVerticalTraceObject>(net.Net.Object);
            device.SetupGet(d => d.NeedTraceConnection).Returns(needsTrace);
            device.Object.AcId = new GlobalId(default, id);
            net.Add(device);
            return device.Object;
        }
    }
}
