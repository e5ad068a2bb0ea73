using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Xunit;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The conductors a consumer needs (RequiredPhaseThreads of ElConsumer and of CaeConsumerSection): a luminaire on a
    /// group of a fixed phase takes that phase and its extra conductors, indexed from 1, and the cable into a consumer or
    /// a consumer section also carries the conductors of the luminaires fed on from it by its outgoing line, each extra
    /// conductor with its own index.
    /// </summary>
    public sealed class ConsumerPhaseThreadsTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
        private readonly Mock<IContainer> _objects = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
        private readonly ElFider _group;

        public ConsumerPhaseThreadsTests()
        {
            _net.SetupGet(n => n.ModelObjects).Returns(new ModelRepository(_net.Object, Mock.Of<INetObjectSerializer>()));
            Mock.Get(_objects.Object.Resolve<IElEarthingService>())
                .Setup(e => e.GetThreadEarth(It.IsAny<int>(), It.IsAny<EarthingObjectMode>(), It.IsAny<bool>())).Returns(new List<ThreadLabel>());
            _group = new ElFider(_net.Object, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>()) { AcId = Id(1) };
            _group.PhaseVal = ElPhaseEnum.B;
        }

        [Fact]
        public void A_line_from_a_luminaire_to_one_with_extra_conductors_carries_each_of_them()
        {
            var first = OnGroup(new ElLighting(_net.Object, _objects.Object) { AcId = Id(2) });

            Assert.Equal(new[] { 0, 1, 2 }, PhaseIndexes(FeedingLuminaireWithExtraConductors(first)));
        }

        [Fact]
        public void A_line_from_a_consumer_section_to_a_luminaire_with_extra_conductors_carries_each_of_them()
        {
            var section = OnGroup(new CaeConsumerSection(_net.Object) { AcId = Id(2) });

            Assert.Equal(new[] { 0, 1, 2 }, PhaseIndexes(FeedingLuminaireWithExtraConductors(section)));
        }

        private T OnGroup<T>(T consumer) where T : AcadObject
        {
            var groupSlave = new ElFiderSlave(_net.Object) { AcId = Id(consumer.AcId.handle.low + 10) };
            groupSlave.Master = _group;
            consumer.AddChild(groupSlave);
            return consumer;
        }

        // The conductors of the feeding consumer once its outgoing line feeds a luminaire of two extra conductors.
        private List<ElPhaseThread> FeedingLuminaireWithExtraConductors(AcadObject feeding)
        {
            var next = OnGroup(new ElLighting(_net.Object, _objects.Object) { AcId = Id(3), AdditionalThreads = 2 });
            var line = new ScsCableOut(_net.Object) { AcId = Id(20) };
            feeding.AddChild(line);
            var lineIn = new ScsCableSlave(_net.Object) { AcId = Id(21) };
            next.AddChild(lineIn);
            lineIn.Master = line;
            return ((IWireThreadObject)feeding).RequiredPhaseThreads;
        }

        private static IEnumerable<int> PhaseIndexes(List<ElPhaseThread> threads) =>
            threads.Where(t => t.Phase.Equals(ThreadLabel.B)).Select(t => t.ThreadId);

        private static GlobalId Id(uint handle) => new GlobalId(new HandleId(handle, 0), 1);
    }
}
