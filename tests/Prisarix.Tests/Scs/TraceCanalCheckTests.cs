using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.WireCommon.CheckService;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS check "traces without a canal" (ScsTraceCanalCheck, the last child of the SCS check that the SCS add-in's
    /// check group lists) and its repair, which the check window runs on the picked errors: each SCS trace segment with
    /// no canal is an error against the segment; the repair goes to the canal router (ScsCableCanalRouterService, the
    /// program's IEmptyTraceCanalCreatorService), which makes a cable canal on the segment's paper (the model's), names
    /// it, hangs it on the segment and saves the segment; each repaired error leaves the check's list, and one with no
    /// object repairs nothing.
    /// </summary>
    public sealed class TraceCanalCheckTests
    {
        [Fact]
        public void A_trace_segment_without_a_canal_is_an_error_and_its_repair_hangs_a_new_canal_on_it()
        {
            var net = new Mock<IAcadNet>();
            var bare = Segment(net.Object, null);
            var covered = Segment(net.Object, Mock.Of<IScsCanal>());
            var made = new List<ScsCanal>();
            var factory = new Mock<INetObjectFactory>();
            factory.Setup(f => f.CreateDo<ScsCanal>(0)).Returns(() =>
            {
                made.Add(new ScsCanal(net.Object, Mock.Of<Prisarix.Settings.ISettingsService>()));
                return made[made.Count - 1];
            });
            net.SetupGet(n => n.ObjectFactory).Returns(factory.Object);
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { (INode)bare.Object, (INode)covered.Object });
            var router = (IEmptyTraceCanalCreatorService)Make(typeof(ScsCableCanalRouterService));

            var check = new ScsCheck(net.Object, router).GetChildren<CaeBaseCheck>().OfType<ScsTraceCanalCheck>().Single();
            check.DoCheck();

            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(1, check.CountErrorObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Same(bare.Object, Assert.Single(error.ErrorObject));

            var empty = new CaeCheckErrorObj("no object");
            check.ErrorList.Add(empty);
            check.AllAutoRepair(new[] { error, empty });

            var canal = Assert.Single(made);
            bare.Verify(s => s.AddChild(canal), Times.Once);
            bare.As<ITraceObject>().Verify(s => s.Save(), Times.Once);
            Assert.False(string.IsNullOrEmpty(canal.CabelCanalName));
            Assert.Equal(canal.CanalNameText, canal.TitleName);
            Assert.Empty(check.ErrorList);
            Assert.False(error.IsNotRepaired);
            covered.Verify(s => s.AddChild(It.IsAny<IAcadObject>()), Times.Never);
        }

        private static Mock<IScsWireTraceSegment> Segment(IAcadNet net, IScsCanal canal)
        {
            var segment = new Mock<IScsWireTraceSegment>();
            segment.SetupGet(s => s.Canal).Returns(canal);
            // a trace is a node of the drawing, as the error objects are
            segment.As<IAcadNode>();
            segment.As<ITraceObject>().SetupGet(s => s.Net).Returns(net);
            return segment;
        }

        // The router with a mock of each of its services.
        private static object Make(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters()
                .Select(p => ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray());
        }
    }
}
