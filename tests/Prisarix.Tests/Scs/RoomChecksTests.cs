using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The wire-common room check (WcRoomCheck, which the SCS add-in's check group lists beside the SCS check), run as the
    /// check window runs a group: equipment that lies in no room and no BIM area is an error against it, while traces'
    /// posts, contours and the like are no equipment, and a schema object out of the rooms is neither an error nor a
    /// success; a room that no floor contour holds is an error named by its number. The group counts its children's
    /// results.
    /// </summary>
    public sealed class RoomChecksTests
    {
        [Fact]
        public void Equipment_out_of_every_room_and_rooms_out_of_every_floor_are_errors_of_the_room_check()
        {
            var inRoom = Node<IAcadNode>("Розетка 1");
            var inArea = Node<IAcadNode>("Розетка 2");
            var loose = Node<IAcadNode>("Розетка 3");
            var schema = Node<ISchemaObject>("Схема");
            var post = Node<IWcPostObject>("Опора");
            var room = Contour<IObjectContainerContour>(inRoom);
            var otherRoom = Contour<IObjectContainerContour>();
            Mock.Get(room).SetupGet(r => r.Number).Returns("101");
            Mock.Get(otherRoom).SetupGet(r => r.Number).Returns("102");
            var area = Contour<IBimAreaContour>(inArea);
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<IAcadNode>()).Returns(new List<IAcadNode>
            {
                inRoom, inArea, loose, schema, post, (IAcadNode)room, (IAcadNode)otherRoom, (IAcadNode)area
            });
            net.Setup(n => n.GetNodes<IObjectContainerContour>()).Returns(new[] { room, otherRoom });
            net.Setup(n => n.GetNodes<IBimAreaContour>()).Returns(new[] { area });
            net.Setup(n => n.GetNodes<ScsFloorContour>()).Returns(new List<ScsFloorContour>());
            net.Setup(n => n.GetNodes<RoomContour>()).Returns(new List<RoomContour>());

            var group = new WcRoomCheck(net.Object);
            group.DoCheck();

            var children = group.GetChildren<CaeBaseCheck>();
            var equipment = children.Single(c => c.GetType().Name == "WcCheckEquipmentConnectedToContour");
            Assert.Equal((2, 1), (equipment.CountSuccObject, equipment.CountErrorObject));
            var error = Assert.Single(equipment.ErrorList);
            Assert.Contains("Розетка 3", error.ErrorMsg);
            Assert.Same(loose, Assert.Single(error.ErrorObject));

            var floors = children.Single(c => c.GetType().Name == "WcCheckRoomConnectedToFloor");
            Assert.Equal((0, 2), (floors.CountSuccObject, floors.CountErrorObject));
            Assert.Equal(new[] { "101", "102" }, floors.ErrorList.Select(e => new[] { "101", "102" }.Single(n => e.ErrorMsg.Contains(n))));
            Assert.Equal(new[] { room, otherRoom }, floors.ErrorList.Select(e => Assert.Single(e.ErrorObject)));

            Assert.Equal(3, group.CountErrorObject);
            Assert.Equal(2, group.CountSuccObject);
        }

        // A node of the drawing of the given kind, which rooms and areas may hold.
        private static IAcadNode Node<T>(string title) where T : class
        {
            var node = new Mock<T>();
            node.As<IAcadNode>().SetupGet(n => n.TitleName).Returns(title);
            node.As<IAreaObject>();
            return (IAcadNode)node.Object;
        }

        private static T Contour<T>(params IAcadNode[] inside) where T : class, IAreaContour
        {
            var contour = new Mock<T>();
            contour.SetupGet(c => c.AreaObjects).Returns(inside.Cast<IAreaObject>().ToList());
            contour.As<IAcadNode>();
            return contour.Object;
        }
    }
}
