using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Prisarix.SCS.CableGrooming;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The cable grooming wizard's copying of a route segment's laying onto another segment (WireTraceSegmentUtils, which
    /// the wizard uses to copy and to highlight the segments laid alike): the copy carries the canal's grooming settings
    /// and copies of the volumes and spaces, so the two compare equal until one of them is changed, spaces are
    /// compared in order, the separator count only where separators are used, and a canal of another prototype never
    /// compares equal.
    /// </summary>
    public sealed class CableGroomingCopyTests
    {
        [Fact]
        public void A_copied_laying_compares_equal_until_a_volume_or_space_of_either_segment_changes()
        {
            var utils = new WireTraceSegmentUtils(Mock.Of<ICaeObjectHighlightService>(), Mock.Of<IAcadNetFactory>(),
                Mock.Of<IScaledSelectionService>(), Mock.Of<IWireTraceSegmentLoader>(), Mock.Of<IObjectLiveValidator>(),
                Mock.Of<IDialogStack>(), Mock.Of<ITraceTargetSelector>());
            var prototype = Mock.Of<IDbObject>();
            var source = Segment(prototype);
            source.Canal.GroomingMethod = GroomingMethodEnum.PUE;
            source.Canal.CanalCount = 2;
            var volume = new ScsCanalVolume { Label = "V1", VolumeSize = 400, MaxSpace = 0.4, GroomingType = CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE };
            volume.PueCableGroups.Add(3);
            source.CanalVolumes.Add(volume);
            source.CanalSpaces.Add(new ScsCanalSpace { IsSeparators = false, SeparatorCount = 1 });
            source.CanalSpaces.Add(new ScsCanalSpace { IsSeparators = true, SeparatorCount = 2 });
            var target = Segment(prototype);
            target.CanalVolumes.Add(new ScsCanalVolume());

            Assert.False(utils.AreEquals(source, target));
            utils.CopyFromFirstToSecond(source, target);
            Assert.Equal(GroomingMethodEnum.PUE, target.Canal.GroomingMethod);
            Assert.Equal(2, target.Canal.CanalCount);
            Assert.True(utils.AreEquals(source, target));

            target.CanalSpaces[0].SeparatorCount = 5;
            Assert.True(utils.AreEquals(source, target));
            target.CanalSpaces[1].SeparatorCount = 5;
            Assert.False(utils.AreEquals(source, target));
            Assert.Equal(2, source.CanalSpaces[1].SeparatorCount);

            utils.CopyFromFirstToSecond(source, target);
            target.CanalVolumes[0].PueCableGroups.Add(4);
            Assert.False(utils.AreEquals(source, target));
            Assert.Equal(new[] { 3 }, source.CanalVolumes[0].PueCableGroups);

            var otherCanal = Segment(Mock.Of<IDbObject>());
            utils.CopyFromFirstToSecond(source, otherCanal);
            Assert.False(utils.AreEquals(source, otherCanal));
        }

        private static IScsWireTraceSegment Segment(IDbObject prototype)
        {
            var canal = new Mock<IScsCanal>();
            canal.SetupAllProperties();
            canal.SetupGet(c => c.DbRef).Returns(prototype);
            canal.SetupGet(c => c.CanalType).Returns(ScsCanalTypeEnum.CABLE);
            var segment = new Mock<IScsWireTraceSegment>();
            segment.SetupGet(s => s.Canal).Returns(canal.Object);
            segment.SetupGet(s => s.CanalVolumes).Returns(new List<ScsCanalVolume>());
            segment.SetupGet(s => s.CanalSpaces).Returns(new List<ScsCanalSpace>());
            segment.SetupGet(s => s.CableVolumeAttachment).Returns(new ScsCableVolumeAttachment());
            return segment.Object;
        }
    }
}
