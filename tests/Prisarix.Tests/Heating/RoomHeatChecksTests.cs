using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Heating.Nets.Calc.Extensions;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project checks of rooms, children of the "heating systems" group: a room with heating data must
    /// have its heat loss and its air temperature set; rooms without heating data are no part of either check.
    /// </summary>
    public sealed class RoomHeatChecksTests
    {
        [Fact]
        public void A_heated_room_without_heat_loss_or_air_temperature_is_an_error_and_an_unheated_room_is_skipped()
        {
            var net = new Mock<IAcadNet>();
            var set = Room(net.Object, "101", 1200, 20);
            var noLoss = Room(net.Object, "102", 0, 18);
            var noAir = Room(net.Object, "103", 800, null);
            var unheated = new RoomContour(net.Object) { TitleName = "104" };
            net.SetupGet(n => n.Nodes).Returns(new INode[] { set, noLoss, noAir, unheated });

            var loss = new HtHeatLossCheck(net.Object);
            var air = new HtAirTemperatureCheck(net.Object);
            loss.DoCheck();
            air.DoCheck();

            Assert.Equal((1, 2), (loss.CountErrorObject, loss.CountSuccObject));
            var lossError = Assert.Single(loss.ErrorList);
            Assert.Contains("102", lossError.ErrorMsg);
            Assert.Same(noLoss, Assert.Single(lossError.ErrorObject));
            Assert.Equal((1, 2), (air.CountErrorObject, air.CountSuccObject));
            Assert.Contains("103", Assert.Single(air.ErrorList).ErrorMsg);
        }

        private static RoomContour Room(IAcadNet net, string name, double heatLoss, double? airTemperature)
        {
            var room = new RoomContour(net) { TitleName = name };
            var heating = new HeatingRoomExtension(net) { Heat = heatLoss, AirTemperature = airTemperature };
            room.AddChild(heating);
            return room;
        }
    }
}
