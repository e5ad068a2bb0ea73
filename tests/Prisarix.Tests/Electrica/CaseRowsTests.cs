using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica;
using Prisarix.Electrica.Module.CaseInstaller;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Prisarix.Utils;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The rows of the junction box installer (ElCaseTypeSetterService.GetRowsFromNode): a group's split boxes are grouped
    /// by the environment of the room each box stands in, its split count, section and record; a box standing in no room
    /// is of the normal environment.
    /// </summary>
    public sealed class CaseRowsTests
    {
        [Fact]
        public void A_box_in_no_room_after_a_box_in_a_raw_room_gets_a_row_of_the_normal_environment()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
            var room = new RoomContour(net);
            room.AddChild(new ElRoomExtension(net) { EnvSurrounding = EnvSurroundingEnum.Raw });
            var owner = new AcadNode(net);
            owner.AreaContours.Add(room);
            var inRoom = new ElDbCase(net);
            owner.AddChild(inRoom);
            var roomless = new ElDbCase(net);

            var group = new ElFider(net, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>());
            var groupNet = new ElGroupNet(group, Mock.Of<ICanalWireTracer>(), Mock.Of<IDatabaseProxyComponent>(), Mock.Of<ICaseMastersObserver>());
            // the split boxes as the group's net leaves them once bound
            typeof(ElGroupNet).GetProperty(nameof(ElGroupNet.SplitCases))!.SetValue(groupNet, new List<ElGroupDevice>
            {
                new ElGroupDevice(groupNet) { PropertyObject = inRoom }, new ElGroupDevice(groupNet) { PropertyObject = roomless },
            });
            group.FiderGroupNet = groupNet;
            var service = new ElCaseTypeSetterService(Mock.Of<IElCaseInstallerService>(), Mock.Of<IElDbCaseInstallerService>(),
                Mock.Of<IElGroupBuilder>(), Mock.Of<IDialogStack>(), Mock.Of<ICursor>(), Mock.Of<IAcadNetFactory>());

            var rows = service.GetRowsFromNode(new ElCaseNode(group));

            Assert.Equal(2, rows.Count);
            Assert.Equal((EnvSurroundingEnum.Normal, EnvSurroundingEnum.Raw), (rows[0].Enviroment, rows[1].Enviroment));
            Assert.Same(roomless, Assert.Single(rows[0].CaseList));
            Assert.Same(inRoom, Assert.Single(rows[1].CaseList));
        }
    }
}
