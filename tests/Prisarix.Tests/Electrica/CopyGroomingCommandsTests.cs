/*
 * Both commands run against one shared set of mocked segments. A mocked net opens each segment by
 * its id. The selection service yields the two targets, then an empty set, and it gives the source
 * as the single pick. The loader lists all three segments. The static GroomingItem.LinkService is
 * swapped for a mock and restored in finally, so the mount-system link can be verified without
 * carrying over into later tests. The "to" command runs first, and the "other" segment it leaves
 * empty is the target the "from" command then fills.
 */
using System;
using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingFrom;
using Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The context-menu commands that copy a route segment's cable laying (COPY_GROOMING_TO and COPY_GROOMING_FROM, each
    /// on the segment picked for the menu, through the grooming wizard's WireTraceSegmentUtils and the trace target
    /// selector): "to" highlights the segments of the source's canal prototype, copies the laying onto each segment then
    /// picked whose canal has that prototype (skipping one of another), saves and marks it, and clears the highlight at
    /// the end; "from" copies from the segment then picked onto the menu's segment, whatever its prototype, after
    /// linking its mount system to the source's.
    /// </summary>
    public sealed class CopyGroomingCommandsTests
    {
        [Fact]
        public void Copying_to_picked_segments_skips_another_prototype_and_copying_from_a_picked_segment_does_not()
        {
            // Prototypes are compared as object identity: source and alike share this instance,
            // while other gets a separate mock, so only alike matches the source's canal DbRef.
            var prototype = Mock.Of<IDbObject>();
            var source = Segment(1, prototype);
            // The laying to copy is this grooming method plus one volume labelled V1, and the
            // assertions look for both on each target.
            source.Canal.GroomingMethod = GroomingMethodEnum.PUE;
            source.CanalVolumes.Add(new ScsCanalVolume { Label = "V1", VolumeSize = 400 });
            var alike = Segment(2, prototype);
            var other = Segment(3, Mock.Of<IDbObject>());
            var net = new Mock<IAcadNet>();
            // Every segment returns the same net, so whichever segment a command starts from,
            // opening any of the three ids resolves to these mocks.
            foreach (var segment in new[] { source, alike, other })
            {
                net.Setup(n => n.OpenObject(segment.AcId)).Returns(segment);
                Mock.Get(segment).SetupGet(s => s.Net).Returns(net.Object);
            }

            var netFactory = new Mock<IAcadNetFactory>();
            netFactory.Setup(f => f.NewNet()).Returns(net.Object);
            var picks = new Mock<IScaledSelectionService>();
            // The first call returns both targets and the second returns an empty set, so a
            // command that picks again after the first set gets nothing more.
            picks.SetupSequence(p => p.SelectWoSet(It.IsAny<string>()))
                .Returns(new[] { alike.AcId, other.AcId }).Returns(Array.Empty<GlobalId>());
            // This single pick is the source that the "from" command copies.
            picks.Setup(p => p.SelectWo(It.IsAny<string>())).Returns(source.AcId);
            var loader = new Mock<IWireTraceSegmentLoader>();
            loader.Setup(l => l.GetTraceSegments()).Returns(new List<IScsWireTraceSegment> { source, alike, other });
            var highlight = new Mock<ICaeObjectHighlightService>();
            var link = new Mock<IScsCanalDbLinkService>();
            // Both commands share this one utils instance, so the highlight and pick mocks count
            // calls from both runs.
            var utils = new WireTraceSegmentUtils(highlight.Object, netFactory.Object, picks.Object, loader.Object,
                Mock.Of<IObjectLiveValidator>(), Mock.Of<IDialogStack>(), new TraceTargetSelector(Mock.Of<IVerticalSegmentChoiceDialog>()));
            // Keep the static link service so finally can put it back.
            var linkBefore = GroomingItem.LinkService;
            try
            {
                GroomingItem.LinkService = link.Object;

                // The segment passed through the menu service is the copy source.
                new CopyGroomingToCadCommand(utils, Picked(source)).Invoke();

                Assert.Equal(GroomingMethodEnum.PUE, alike.Canal.GroomingMethod);
                Assert.Equal("V1", Assert.Single(alike.CanalVolumes).Label);
                Mock.Get(alike).Verify(s => s.Save(), Times.Once);
                highlight.Verify(h => h.AddFriendObject(alike.AcId), Times.Once);
                highlight.Verify(h => h.AddTrueObject(alike.AcId), Times.Once);
                // Other's canal has another prototype, so it receives no volume, is never saved
                // and is never marked as a target.
                Assert.Empty(other.CanalVolumes);
                Mock.Get(other).Verify(s => s.Save(), Times.Never);
                highlight.Verify(h => h.AddTrueObject(other.AcId), Times.Never);
                // Reset is called once, after all the picked segments have been handled.
                highlight.Verify(h => h.Reset(), Times.Once);

                // Other is now the menu segment, and it takes the laying even though its prototype
                // differs from the source's.
                new CopyGroomingFromCadCommand(utils, Picked(other)).Invoke();

                Assert.Equal(GroomingMethodEnum.PUE, other.Canal.GroomingMethod);
                Assert.Equal("V1", Assert.Single(other.CanalVolumes).Label);
                // The link is made from the source canal's Db to the target canal.
                link.Verify(l => l.SetMountSystem(source.Canal.Db, other.Canal), Times.Once);
                // The "to" run never saved other, so this single save comes entirely from the
                // "from" run.
                Mock.Get(other).Verify(s => s.Save(), Times.Once);
                // The source is only read by both commands and is never saved.
                Mock.Get(source).Verify(s => s.Save(), Times.Never);
            }
            finally
            {
                GroomingItem.LinkService = linkBefore;
            }
        }

        /// <summary>
        /// Moq's LINQ form sets GetSelectedAcadObjects to return a list holding just this segment.
        /// </summary>
        private static ICadOpenService Picked(IAcadObject segment) =>
            Mock.Of<ICadOpenService>(o => o.GetSelectedAcadObjects() == new List<IAcadObject> { segment });

        /// <summary>
        /// Each segment gets a distinct id from its handle (1, 2, 3), a CABLE canal whose DbRef is
        /// the given prototype, and fresh empty volume and space lists that a copy can fill.
        /// </summary>
        private static IScsWireTraceSegment Segment(uint handle, IDbObject prototype)
        {
            var canal = new Mock<IScsCanal>();
            // SetupAllProperties makes the canal's properties stored values, so a GroomingMethod
            // written by a command can be read back; the SetupGet lines after it override DbRef
            // and CanalType.
            canal.SetupAllProperties();
            canal.SetupGet(c => c.DbRef).Returns(prototype);
            canal.SetupGet(c => c.CanalType).Returns(ScsCanalTypeEnum.CABLE);
            var segment = new Mock<IScsWireTraceSegment>();
            segment.SetupGet(s => s.AcId).Returns(new GlobalId(new HandleId(handle, 0), 1));
            segment.SetupGet(s => s.Canal).Returns(canal.Object);
            segment.SetupGet(s => s.CanalVolumes).Returns(new List<ScsCanalVolume>());
            segment.SetupGet(s => s.CanalSpaces).Returns(new List<ScsCanalSpace>());
            segment.SetupGet(s => s.CableVolumeAttachment).Returns(new ScsCableVolumeAttachment());
            return segment.Object;
        }
    }
}
