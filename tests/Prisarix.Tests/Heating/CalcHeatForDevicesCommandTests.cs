using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.Extensions.CadContextMenu.CalcHeatForDevices;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Platform;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating context-menu command "calculate the heat loads of the devices": offered when every selected object is a
    /// room, it shares each selected heated room's heat loss among the room's devices that take their load from the room,
    /// after the loads of the devices set by hand; a room without heating data is left alone.
    /// </summary>
    public sealed class CalcHeatForDevicesCommandTests
    {
        private readonly IAcadNet _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        [Fact]
        public void Each_selected_rooms_heat_loss_less_the_fixed_loads_is_shared_equally_by_its_other_devices()
        {
            Radiator fixedOne = Device(400, byRoom: false), a = Device(50), b = Device(50), c = Device(50);
            var room = Room(1000, fixedOne, a, b, c);
            var odd = Device(70);
            var twoWays = Room(500, Device(100, byRoom: false), odd, Device(70));
            var unheated = new RoomContour(_net);
            var untouched = Device(80);
            unheated.AreaObjects.Add(untouched);
            var selected = new List<IAcadObject> { room, twoWays, unheated };
            var open = Mock.Of<ICadOpenService>(o => o.GetSelectedAcadObjects() == selected);
            var command = new CalcHeatForDevicesCadCommand(open);
            var builder = new CalcHeatForDevicesCommandBuilder(command);

            Assert.Equal("CALC_HEAT_FOR_DEVICES", command.Name);
            Assert.True(builder.Support(new ReadOnlyCollection<IAcadObject>(selected)));
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[] { room, a })));
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[0])));
            Assert.Same(command, builder.GetContextMenuCommands(new ReadOnlyCollection<IAcadObject>(selected)).Single().Command);

            command.Invoke();

            Assert.Equal(new[] { 400d, 200, 200, 200 }, new[] { fixedOne, a, b, c }.Select(d => d.Heat));
            Assert.Equal(200, odd.Heat);
            Assert.Equal(80, untouched.Heat);
        }

        private Radiator Device(double heat, bool byRoom = true) =>
            new Radiator(_net, _container) { Heat = heat, IsRoomHeat = byRoom };

        private RoomContour Room(double heatLoss, params Radiator[] devices)
        {
            var room = new RoomContour(_net);
            room.AddChild(new HeatingRoomExtension(_net) { Heat = heatLoss });
            room.AreaObjects.AddRange(devices);
            return room;
        }
    }
}
