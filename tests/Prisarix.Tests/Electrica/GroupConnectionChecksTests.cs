using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica;
using Prisarix.Electrica.CheckService;
using Prisarix.Platform.Localization;
using Loc = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica equipment check group's connection checks (ElEquipmentChecks, made with its services as
    /// ElProjectChecks makes it), on luminaires of a group line and of a line fed one from another: a luminaire whose
    /// feeder slave hangs on no group is reported; one fed by the line out of another luminaire must belong to that
    /// luminaire's group feeder, so one of no group and one of another group are reported against the feeding one, and a
    /// luminaire of the same group passes. (Only the net's feeders count as passed there; the luminaires' results are
    /// listed, not counted.)
    /// </summary>
    public sealed class GroupConnectionChecksTests
    {
        private uint _handle;

        [Fact]
        public void A_luminaire_of_no_group_and_one_fed_from_a_luminaire_of_another_group_are_reported()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
            net.SetupGet(n => n.ModelObjects).Returns(new ModelRepository(net.Object, Mock.Of<INetObjectSerializer>()));
            var group = Feeder(net.Object);
            var otherGroup = Feeder(net.Object);
            var first = Luminaire(net.Object, "Св1", group, null);
            Mock.Get((IAcadNode)first).SetupGet(l => l.AcId).Returns(NextId());
            var outOfFirst = new ScsCableOut(net.Object) { AcId = NextId(), ParentObjectId = first.AcId };
            net.Setup(n => n.OpenObject(first.AcId)).Returns(first);
            var ofNoGroup = Luminaire(net.Object, "Св2", null, outOfFirst);
            var ofOtherGroup = Luminaire(net.Object, "Св3", otherGroup, outOfFirst);
            var ofSameGroup = Luminaire(net.Object, "Св4", group, outOfFirst);
            net.Setup(n => n.GetNodes<IFiderObject>()).Returns(new[] { first, ofNoGroup, ofOtherGroup, ofSameGroup });
            net.Setup(n => n.GetNodes<ElFider>()).Returns(new[] { group, otherGroup });

            var checks = new ElEquipmentChecks(net.Object, Mock.Of<IMessageBox>(), Mock.Of<IEmptyTraceCanalCreatorService>());
            checks.DoCheck();

            var connection = checks.GetChildren<CaeBaseCheck>().OfType<ElCheckConnectionToGroup>().Single();
            Assert.Equal((1, 3), (connection.CountErrorObject, connection.CountSuccObject));
            Assert.Same(ofNoGroup, Assert.Single(Assert.Single(connection.ErrorList).ErrorObject));
            var train = checks.GetChildren<CaeBaseCheck>().OfType<ElTrainConnectionToGroup>().Single();
            Assert.Equal(new[] { ofNoGroup, ofOtherGroup }, train.ErrorList.Select(e => e.ErrorObject.Single()));
            Assert.Equal(2, train.CountSuccObject);
            Assert.Equal(new[]
            {
                string.Format(Loc.Объект__0__ПодключенК_1__НоНеЯвляетсяПотребителемКакогоЛибоФидераРУ.GetLocalizedString(), "Св2", "Св1"),
                string.Format(Loc.Объект__0__ПодключенК_1__НоОниНеЯвляютсяОбъектамиОдногоФидераРУ.GetLocalizedString(), "Св3", "Св1"),
            }, train.ErrorList.Select(e => e.ErrorMsg));
        }

        private GlobalId NextId() => new GlobalId(new HandleId(++_handle, 0), 1);

        private ElFider Feeder(IAcadNet net) =>
            new ElFider(net, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>()) { AcId = NextId() };

        // A luminaire on a group feeder (or none), fed by a line out of another device (or by none).
        private IFiderObject Luminaire(IAcadNet net, string title, ElFider group, ScsCableOut feedingLine)
        {
            var groupSlave = new ElFiderSlave(net) { AcId = NextId() };
            groupSlave.Master = group;
            var luminaire = new Mock<IAcadNode>();
            var device = luminaire.As<IFiderObject>();
            luminaire.SetupGet(l => l.TitleName).Returns(title);
            luminaire.SetupGet(l => l.MainOwner).Returns(luminaire.Object);
            luminaire.SetupGet(l => l.MainAcadNodeOwner).Returns(luminaire.Object);
            device.Setup(l => l.GetChild<ElFiderSlave>()).Returns(groupSlave);
            device.Setup(l => l.GetFider()).Returns(group);
            if (feedingLine != null)
            {
                var lineSlave = new ScsCableSlave(net) { AcId = NextId() };
                lineSlave.Master = feedingLine;
                device.Setup(l => l.GetChild<ScsCableSlave>()).Returns(lineSlave);
            }

            return device.Object;
        }
    }
}
