using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Electrica.CheckService;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica project's cable route check group (ElTracesChecks, listed by ElProjectChecks) and its fill check: each
    /// route segment of some length that lies in a canal is laid anew (its grooming) and reported when the cables do not
    /// fit the canal's allowed section; a segment in a space (not a canal of its own) passes without being laid, and one
    /// of no length (or a node that is no segment) is passed by uncounted. The cables' catalogue record is the shared empty wire (no
    /// database is open): the test gives it a diameter and puts it back, in the collection of the SCS laying test.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class TraceFillCheckTests
    {
        private readonly IAcadNet _net = new Mock<IAcadNet>().Object;

        [Fact]
        public void An_over_filled_canal_is_reported_a_space_passes_unlaid_and_a_segment_of_no_length_is_passed_by()
        {
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire { Diameter = 10 });
            try
            {
                var overFilled = Segment(ScsCanalTypeEnum.BOX, 3000, 30);
                var fitting = Segment(ScsCanalTypeEnum.BOX, 3000, 8);
                var space = Segment(ScsCanalTypeEnum.Space, 3000, 30);
                var noLength = Segment(ScsCanalTypeEnum.BOX, 0, 30);
                var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
                net.SetupGet(n => n.Nodes).Returns(new INode[] { overFilled, fitting, space, noLength, Mock.Of<INode>() });

                var group = new ElTracesChecks(net.Object);
                group.DoCheck();

                var fill = group.GetChildren<CaeBaseCheck>().OfType<ElCheckCableNotInVolume>().Single();
                Assert.Equal((1, 2), (fill.CountErrorObject, fill.CountSuccObject));
                Assert.Contains(overFilled.ToString(), Assert.Single(fill.ErrorList).ErrorMsg);
                Mock.Get((IScsWireTraceSegment)space).Verify(s => s.DoGrooming(), Times.Never);
                Mock.Get((IScsWireTraceSegment)noLength).Verify(s => s.DoGrooming(), Times.Never);
            }
            finally
            {
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        // A route segment of the given length in a 100 x 50 box (40 % fill allowed) whose grooming lays the given cables.
        private INode Segment(ScsCanalTypeEnum canalType, double length, int cables)
        {
            var canal = new Mock<IScsCanal>();
            canal.SetupGet(c => c.CanalType).Returns(canalType);
            canal.SetupProperty(c => c.CanalCount, 1);
            var spaces = new Mock<IGroomingSpaceItemFactory>();
            spaces.Setup(f => f.CreateSpaceItems(canal.Object, It.IsAny<int>()))
                .Returns(() => new List<GroomingSpaceItem> { new GroomingSpaceItem(GroomingSpaceTypeEnum.RECT, 40) { W = 100, H = 50 } });
            var segment = new Mock<IScsWireTraceSegment>();
            segment.As<INode>();
            segment.SetupGet(s => s.Canal).Returns(canal.Object);
            segment.SetupGet(s => s.Length).Returns(length);
            segment.Setup(s => s.DoGrooming()).Returns(() =>
            {
                var laying = new GroomingItem(canal.Object, spaces.Object, new ScsGroomingItem());
                var group = new GroomingCableGroup { GroupName = "DEFAULT" };
                group.Cables.Add(new ScsSegmentCable(_net) { CableCount = cables });
                laying.AddCablesAndFinalize(new List<GroomingCableGroup> { group }, new ScsCableVolumeAttachment(), segment.Object);
                return laying;
            });
            return (INode)segment.Object;
        }
    }
}
