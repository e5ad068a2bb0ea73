using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.CAE.Localization;
using Prisarix.Common.Nets;
using Prisarix.Electrica.CheckService;
using Prisarix.Platform.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The CAE's geometry checks of the model's traces and contours: the trace geometry check as Electrica's trace check
    /// group runs it (a segment of no length, or a turn sharper than 175 degrees, is one error of its trace, and a trace
    /// counts once, as passed or as failed), and the check that everything lies in the plane Z = 0; the two together gate
    /// the 3D model (Cae3dPreconditionCheckService), which lets a model free of both faults through without asking.
    /// </summary>
    public sealed class TraceGeometryChecksTests
    {
        [Fact]
        public void A_trace_with_a_zero_length_segment_or_a_fold_back_fails_once_and_the_others_pass()
        {
            var straight = Trace(P(0, 0), P(1000, 0), P(2000, 0));
            var turn170 = Trace(P(0, 0), P(1000, 0), P(0, 176));
            var zero = Trace(P(0, 0), P(0, 0), P(1000, 0));
            var fold = Trace(P(0, 0), P(1000, 0), P(0, 10));
            var net = Net(straight, turn170, zero, fold);

            var group = new ElTracesChecks(net.Object);
            group.DoCheck();

            var check = group.Children.OfType<CaeTrace180TurnCheck>().Single();
            Assert.Collection(check.ErrorList, error => Assert.Same(zero, error.ErrorObject.Single()), error => Assert.Same(fold, error.ErrorObject.Single()));
            Assert.Equal(string.Format(CaeProjectLocalizationDictionary.ТрассаИмеетСегмент0_йДлины__0_.GetLocalizedString(), zero),
                check.ErrorList[0].ErrorMsg);
            Assert.Equal(string.Format(CaeProjectLocalizationDictionary.ТрассаИмеетПоворотБлизкийК180___0_.GetLocalizedString(), fold),
                check.ErrorList[1].ErrorMsg);
            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(2, check.CountSuccObject);
            Assert.Equal(2, group.ErrorCount);
        }

        [Fact]
        public void Objects_off_the_plane_fail_the_plane_check_and_a_flat_model_passes_the_3D_gate()
        {
            var flatTrace = Trace(P(0, 0), P(1000, 0));
            var raisedTrace = Trace(P(0, 0), P(1000, 0, 300));
            var flatRoom = Contour("Помещение 1", P(0, 0), P(5000, 0), P(5000, 4000));
            var raisedRoom = Contour("Помещение 2", P(0, 0), P(5000, 0, 0.001), P(5000, 4000));

            var check = new CaeOnePlaneCheck(Net(flatTrace, raisedTrace, flatRoom, raisedRoom).Object);
            check.DoCheck();
            Assert.Collection(check.ErrorList, error => Assert.Same(raisedTrace, error.ErrorObject.Single()), error => Assert.Same(raisedRoom, error.ErrorObject.Single()));
            Assert.Contains("Помещение 2", check.ErrorList[1].ErrorMsg);
            Assert.Equal(2, check.CountSuccObject);

            var commands = new Mock<IAcadCmdService>();
            var gate = new Cae3dPreconditionCheckService(Mock.Of<IDialogStack>(), commands.Object, Mock.Of<IEngProjectService>());
            Assert.True(gate.PreCheckNet(Net(flatTrace, Trace(P(0, 0), P(1000, 0), P(1000, 1000)), flatRoom).Object));
            commands.Verify(c => c.SendStringToExecute(It.IsAny<string>()), Times.Never);
        }

        private static Point3d P(double x, double y, double z = 0) => new Point3d(x, y, z);

        private static Mock<IAcadNet> Net(params object[] nodes)
        {
            var net = new Mock<IAcadNet>();
            net.SetupGet(n => n.Nodes).Returns(nodes.Cast<INode>().ToList());
            return net;
        }

        private static AcadTrace Trace(params Point3d[] vertices)
        {
            // a trace reads its vertices through its net's data access, from the connector of its drawing object
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.ObjectDataAccess.GetObjectDataAccess(It.IsAny<GlobalId>()))
                .Returns(() => Mock.Of<IObjectData>(data => data.WoConnector.VertexArray() == vertices));
            // (its id is left null: an object of no drawing has no sheet whose name the errors would look up)
            return new AcadTrace(net.Object);
        }

        // a room's contour of no rectangles
        private static IAcadContour Contour(string name, params Point3d[] points)
        {
            var contour = new Mock<IAcadContour>();
            contour.SetupGet(c => c.CurvePnts).Returns(points.ToList());
            contour.SetupGet(c => c.CountourRectArray).Returns(new List<string>());
            contour.SetupGet(c => c.TitleName).Returns(name);
            return contour.Object;
        }
    }
}
