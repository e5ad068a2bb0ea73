using System.Collections.Generic;
using System.Collections.ObjectModel;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The context-menu command that copies a room's lighting parameters to other rooms (COPY_LIGHT_PARAMETERS, through its
    /// ESN command builder): it is offered for one picked room whose lighting area has a luminaire chosen from the
    /// database (an id above 0), not for a room without one, without a lighting area or with another room picked, and it
    /// hands the room's id to the utilisation-factor light service that ElRoomExtension keeps (a static the light menu test
    /// sets too, so both run in one collection).
    /// </summary>
    [Collection(nameof(LightCalcMenuTests))]
    public sealed class CopyLightParamsCommandTests
    {
        [Fact]
        public void The_copy_is_offered_for_one_room_with_a_lighting_record_and_hands_its_id_to_the_light_service()
        {
            var room = Room(5, new GlobalId(new HandleId(3, 0), 1));
            var withoutRecord = Room(0, default);
            var withoutArea = Mock.Of<IRoomContour>();
            var open = new Mock<ICadOpenService>();
            var command = new CopyLightParametersCadCommand(open.Object);
            var builder = new CopyLightParamsCommandBuilder(command);

            Assert.True(builder.Support(Picked(room)));
            Assert.False(builder.Support(Picked(withoutRecord)));
            Assert.False(builder.Support(Picked(withoutArea)));
            Assert.False(builder.Support(Picked(room, room)));
            Assert.Same(command, Assert.Single(builder.GetContextMenuCommands(Picked(room))).Command);

            var service = new Mock<ILightCalcService>();
            var before = ElRoomExtension.KiCalcLightService;
            try
            {
                ElRoomExtension.KiCalcLightService = service.Object;
                open.Setup(o => o.GetSelectedAcadObjects()).Returns(new List<IAcadObject> { room, withoutRecord });
                command.Invoke();
            }
            finally
            {
                ElRoomExtension.KiCalcLightService = before;
            }

            service.Verify(s => s.CopyLightingParams(new[] { room.AcId }), Times.Once);
        }

        private static ReadOnlyCollection<IAcadObject> Picked(params IAcadObject[] objects) => new ReadOnlyCollection<IAcadObject>(objects);

        private static IRoomContour Room(int lightingDbId, GlobalId id)
        {
            var area = Mock.Of<ILpmArea>(a => a.LumRoomData == new ScsLumRoomData { LightingDbId = lightingDbId });
            var room = new Mock<IRoomContour>();
            room.SetupGet(r => r.AcId).Returns(id);
            room.Setup(r => r.GetExtension<ILpmArea>()).Returns(area);
            return room.Object;
        }
    }
}
