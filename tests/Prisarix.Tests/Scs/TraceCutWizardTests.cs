using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard;
using Prisarix.SCS;
using Xunit;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The trace cut manager (CW_SHOW_CUT_MANGER: ScsTraceCutService.ShowWizard) without its dialog: the wizard form is
    /// filled as the service fills it (ScsTraceCutServiceHelper over the drawing's net: the cut notes by number, the
    /// lowest picked first), and the service draws the cut of the picked note (MakeTraceCut, what it runs on the form's
    /// Yes; the OK button only clicks on a shown form): it asks for the cut's
    /// point, makes the cut there on the note's trace with the note's number and scale, the base level of the cut
    /// settings, and the direction the note looks in against the trace's segment under it (reversed when the note looks
    /// against a trace of normal orientation), then draws and saves it. A note on no trace makes no cut. The SCS update
    /// (SCS_MARK_MGR) then keeps the cuts in step with their notes.
    /// </summary>
    public sealed class TraceCutWizardTests
    {
        [Fact]
        public void The_picked_note_of_the_wizard_gets_a_cut_on_its_trace_at_the_picked_point()
        {
            var net = Drawing();
            var trace = new ScsTrace(net.Object);
            var second = Note(net.Object, 2, trace);
            var first = Note(net.Object, 1, trace);
            var loose = Note(net.Object, 3, null);
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { second, trace, loose, first });

            var point = new Point3d(500, 700, 0);
            var selection = new Mock<IScaledSelectionService>();
            selection.Setup(s => s.SelectUserPoint(out point, It.IsAny<string>())).Returns(ErrCode.OK);
            var cut = new ScsTraceCut(net.Object);
            var factory = new Mock<IWoObjectFactory>();
            factory.Setup(f => f.CreateComplexElement<ScsTraceCut>(net.Object, point)).Returns(cut);
            var draw = new Mock<IScsCutDrawService>();
            var settings = Mock.Of<IScsTraceCutSettingService>(s => s.TraceCutOptions == new ScsTraceCutOptions { BaseLevel = LevelBaseType.FloorLevel });
            var service = Make(selection.Object, factory.Object, draw.Object, settings);

            using (var form = new ScsCutWizardForm())
            {
                form.SetDataService(new ScsTraceCutServiceHelper(net.Object), default);
                Assert.Same(first, form.SelectedNote);
                Assert.Null(service.MakeTraceCut(loose));
                factory.Verify(f => f.CreateComplexElement<ScsTraceCut>(It.IsAny<IAcadNet>(), It.IsAny<Point3d>()), Times.Never);

                Assert.Same(cut, service.MakeTraceCut(form.SelectedNote));
            }

            Assert.Equal(1, cut.Number);
            Assert.Equal(first.Scale, cut.Scale);
            Assert.Same(trace, cut.TraceRef.RefObject);
            Assert.True(cut.ReverseDirection);
            Assert.Equal(LevelBaseType.FloorLevel, cut.BaseLevel);
            draw.Verify(d => d.Generate(cut), Times.Once);
        }

        /// <summary>
        /// The SCS update keeps the drawing's cuts in step with their notes (UpdateCuts): a cut that updates itself takes
        /// the trace, scale and direction of the note of its number and is drawn anew; one whose note is gone is left
        /// with no trace and drawn so; one that does not update itself is not drawn.
        /// </summary>
        [Fact]
        public void The_update_gives_each_self_updating_cut_the_trace_and_scale_of_its_note_and_draws_it_anew()
        {
            var net = Drawing();
            var trace = new ScsTrace(net.Object);
            var note = Note(net.Object, 1, trace);
            note.Scale = 50;
            var cut = Cut(net.Object, 1, true);
            var orphan = Cut(net.Object, 5, true);
            var kept = Cut(net.Object, 1, false);
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { cut, note, trace, orphan, kept });
            var draw = new Mock<IScsCutDrawService>();

            Make(draw.Object).UpdateCuts(net.Object);

            Assert.Same(trace, cut.TraceRef.RefObject);
            Assert.Equal(50, cut.Scale);
            Assert.True(cut.ReverseDirection);
            Assert.Null(orphan.TraceRef.RefObject);
            Assert.Equal(10, kept.Scale);
            draw.Verify(d => d.Generate(cut), Times.Once);
            draw.Verify(d => d.Generate(orphan), Times.Once);
            draw.Verify(d => d.Generate(kept), Times.Never);
        }

        /// <summary>
        /// A cut that does not update itself keeps the trace it has when the update runs.
        /// </summary>
        [Fact]
        public void The_update_leaves_the_trace_of_a_cut_that_does_not_update_itself()
        {
            var net = Drawing();
            var trace = new ScsTrace(net.Object);
            var kept = Cut(net.Object, 1, false);
            kept.TraceRef.RefObject = trace;
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { kept, Note(net.Object, 1, trace), trace });

            Make(new Mock<IScsCutDrawService>().Object).UpdateCuts(net.Object);

            Assert.Same(trace, kept.TraceRef.RefObject);
        }

        // A drawing whose notes look along X over a trace segment that runs against X, of normal orientation.
        private static Mock<IAcadNet> Drawing()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var data = new Mock<IObjectData> { DefaultValue = DefaultValue.Mock };
            data.Setup(d => d.WoComplex.GetDirection()).Returns(new Point3d(1, 0, 0));
            var closest = default(Point3d);
            var segment = -1;
            data.Setup(d => d.WoConnector.GetClosestPoint(ref closest, ref segment, It.IsAny<Point3d>(), It.IsAny<Point3d>(), 0.005))
                .Returns(ErrCode.OK);
            data.Setup(d => d.WoConnector.SegDirection(It.IsAny<int>())).Returns(new Point3d(-1, 0, 0));
            data.SetupGet(d => d.WoConnector.Orient).Returns(Orientation.scsnorm);
            net.Setup(n => n.ObjectDataAccess.GetObjectDataAccess(It.IsAny<GlobalId>())).Returns(data.Object);
            return net;
        }

        private static ScsTraceCut Cut(IAcadNet net, int number, bool selfUpdating) =>
            new ScsTraceCut(net) { Number = number, AutoUpdate = selfUpdating };

        private static ScsTraceCutNote Note(IAcadNet net, int number, ScsTrace trace)
        {
            var note = new ScsTraceCutNote(net, Mock.Of<IScsTraceCutService>()) { Number = number };
            note.TraceRef.RefObject = trace;
            return note;
        }

        // The service with the user's point pick, the object factory, the cut drawing and the cut settings the test
        // watches, a mock of each other service.
        private static ScsTraceCutService Make(params object[] services)
        {
            var constructor = typeof(ScsTraceCutService).GetConstructors().Single();
            return (ScsTraceCutService)constructor.Invoke(constructor.GetParameters()
                .Select(p => services.FirstOrDefault(p.ParameterType.IsInstanceOfType)
                    ?? ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray());
        }
    }
}
