using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Prisarix.SCS.CableGrooming;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The laying of the traced cables into a canal (GroomingItem with the SCS filler ScsGroomingItem, which every trace
    /// segment's grooming runs after the cable laying): the cables fill the canal's section up to its allowed fill (the
    /// settings' percent of width x height), each taking its diameter squared; the canal gets the used area, the cable
    /// count and the filling in percent. Cables that do not fit go to the "cannot lay" space and the filling goes over
    /// 100 %, which the canal-filling check reports; with the automatic canal count a further canal is opened instead,
    /// and a canal left empty by a later laying is dropped, its filling worked out over the canals that stay. A new
    /// laying starts afresh. The cables' catalogue record is the shared empty wire (no database is open): the test
    /// gives it a diameter and puts it back.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CanalFillingTests
    {
        private readonly IAcadNet _net = new Mock<IAcadNet>().Object;
        private readonly IScsWireTraceSegment _segment = Mock.Of<IScsWireTraceSegment>();

        [Fact]
        public void Cables_fill_the_allowed_section_and_the_rest_overflows_or_opens_a_further_canal()
        {
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire { Diameter = 10 });
            try
            {
                var canal = Canal(autoCount: false);
                var laying = new GroomingItem(canal.Object, Spaces(canal.Object), new ScsGroomingItem());

                // 100 x 50 at 40 %: 2000 mm2, 20 cables of 100 mm2; the other 10 cannot be laid
                Lay(laying, 30);
                Assert.Equal((5000, 3000, 2000), (laying.WorkSPrp, laying.UsedSPrp, laying.AllowedSPrp));
                Assert.Equal((120.0, 30, 3000.0), (canal.Object.Filling, canal.Object.CordN, canal.Object.CordS));
                Assert.False(laying.FillCorrect);
                Assert.Equal(2, laying.GetSpaces().Count);

                Lay(laying, 8);
                Assert.Equal((16.0, 8, 800.0), (canal.Object.Filling, canal.Object.CordN, canal.Object.CordS));
                Assert.True(laying.FillCorrect);
                Assert.Single(laying.GetSpaces());
                canal.Verify(c => c.Modify(), Times.Exactly(2));

                var auto = Canal(autoCount: true);
                var autoLaying = new GroomingItem(auto.Object, Spaces(auto.Object), new ScsGroomingItem());
                Lay(autoLaying, 30);
                Assert.Equal(2, auto.Object.CanalCount);
                Assert.Equal((30.0, 30), (auto.Object.Filling, auto.Object.CordN));
                Assert.True(autoLaying.FillCorrect);
                // fewer cables later: the canal that stays empty is dropped
                Lay(autoLaying, 8);
                Assert.Equal(1, auto.Object.CanalCount);
                Assert.Equal((16.0, 8), (auto.Object.Filling, auto.Object.CordN));
            }
            finally
            {
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        [Fact]
        public void The_cannot_lay_space_takes_cables_also_into_a_volume_stored_as_single_layer()
        {
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire { Diameter = 10 });
            try
            {
                var overflow = new GroomingSpaceItem(GroomingSpaceTypeEnum.EMPTY, 0);
                overflow.ClearVolumes();
                overflow.AddVolume(new ScsCanalVolume { GroomingType = CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE });
                var volume = Assert.Single(overflow.Volumes);

                Assert.Equal(0, volume.AddCable(new ScsSegmentCable(_net), 3));
                Assert.Equal((3, 300.0), (volume.ActualCablesCount, volume.UsedSpace));
            }
            finally
            {
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        private void Lay(GroomingItem laying, int cables)
        {
            var group = new GroomingCableGroup { GroupName = "DEFAULT" };
            group.Cables.Add(new ScsSegmentCable(_net) { CableCount = cables });
            laying.AddCablesAndFinalize(new List<GroomingCableGroup> { group }, new ScsCableVolumeAttachment(), _segment);
        }

        private static Mock<IScsCanal> Canal(bool autoCount)
        {
            var canal = new Mock<IScsCanal>();
            canal.SetupGet(c => c.CanalType).Returns(ScsCanalTypeEnum.BOX);
            canal.SetupGet(c => c.AutoCanalCount).Returns(autoCount);
            canal.SetupProperty(c => c.CanalCount, 1);
            canal.SetupProperty(c => c.Filling);
            canal.SetupProperty(c => c.CordS);
            canal.SetupProperty(c => c.CordN);
            return canal;
        }

        // A cable channel's section, as the space factory makes it from the catalogue record: 100 x 50 at 40 %.
        private static IGroomingSpaceItemFactory Spaces(IScsCanal canal)
        {
            var factory = new Mock<IGroomingSpaceItemFactory>();
            factory.Setup(f => f.CreateSpaceItems(canal, It.IsAny<int>()))
                .Returns(() => new List<GroomingSpaceItem> { new GroomingSpaceItem(GroomingSpaceTypeEnum.RECT, 40) { W = 100, H = 50 } });
            return factory.Object;
        }
    }
}
