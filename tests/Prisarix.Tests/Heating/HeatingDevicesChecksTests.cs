/*
 * Each test places radiators and rooms on one mocked net whose Nodes lists them. Catalogue rows
 * are registered so the net's database returns them by DbId, and a placed Radiator holds only its
 * DbId and heat. Each test then runs a check group's DoCheck and picks the child checks out by
 * type. The constructor's empty catalogue radiator must exist before any placed radiator reads its
 * record.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Platform;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project checks of heating devices, the group "heating devices": a device must be connected to a pipe,
    /// and a convector (a radiator that is not sectional) must give at its working temperatures at least the heat asked of
    /// it, and the devices in a heated room must make up at least 95 per cent of its heat loss; the catalogue's radiators
    /// must have their sizes and local resistance, each checked once however often placed.
    /// </summary>
    public sealed class HeatingDevicesChecksTests
    {
        /// <summary>
        /// DefaultValue.Mock makes members that are not set up return mocks, so nested calls like
        /// DatabaseObjects.GetDataObject can be set up directly.
        /// </summary>
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        public HeatingDevicesChecksTests()
        {
            // the catalogue's empty radiator, which the catalogue sets when it loads (a placed radiator reads its record
            // through it)
            new DbRadiator().SetEmptyObject(new DbRadiator());
        }

        [Fact]
        public void An_unconnected_device_and_a_convector_asked_more_than_it_gives_are_errors_and_a_sectional_one_is_not_weighed()
        {
            // 1000 W at the nominal 70 K head, which its 88 °C water in 18 °C air gives
            var convector = Record(new DbRadiator { DbId = 5, DbPower = 1000, N = 0.3, RadiatorType = RadiatorType.Convector });
            // The sectional record is nominally weak but asked 5000 W, so a failure here would
            // show it being weighed.
            var sectional = Record(new DbRadiator { DbId = 7, DbPower = 150, N = 0.3, RadiatorType = RadiatorType.Section });
            // Enough asks 900 W, below the convector's 1000 W; short1 asks 1200 W, above it.
            var enough = Radiator(convector, heat: 900);
            var short1 = Radiator(convector, heat: 1200);
            var sections = Radiator(sectional, heat: 5000);
            _net.SetupGet(n => n.Nodes).Returns(new INode[] { enough, short1, sections });
            var netService = new Mock<IAcadNetService>();
            // Every device has no connected trace except enough, which has one.
            netService.Setup(s => s.GetConnectedTraces(It.IsAny<IAcadNode>())).Returns(new List<IAcadTrace>());
            netService.Setup(s => s.GetConnectedTraces(enough)).Returns(new List<IAcadTrace> { Mock.Of<IAcadTrace>() });

            var group = new HtDevicesChecks(_net.Object, netService.Object);
            group.DoCheck();
            var checks = group.GetChildren<CaeBaseCheck>();
            var connection = checks.OfType<HeatingDeviceConnectionCheck>().Single();
            var convectors = checks.OfType<HtConvectorHeatCheck>().Single();

            // Short1 and the sectional radiator are unconnected, and enough is the single success.
            Assert.Equal(new IAcadObject[] { short1, sections }, connection.ErrorList.Select(e => e.ErrorObject.Single()));
            Assert.Equal((2, 1), (connection.CountErrorObject, connection.CountSuccObject));
            // Only short1 fails. The sectional radiator is left out of the counts, which total 2
            // of the 3 devices.
            var tooLittle = Assert.Single(convectors.ErrorList);
            Assert.Same(short1, tooLittle.ErrorObject.Single());
            // The message carries both the power given and the power asked.
            Assert.Contains("1000", tooLittle.ErrorMsg);
            Assert.Contains("1200", tooLittle.ErrorMsg);
            Assert.Equal((1, 1), (convectors.CountErrorObject, convectors.CountSuccObject));
        }

        [Fact]
        public void A_catalogue_radiator_without_sizes_or_resistance_is_one_error_however_often_it_is_placed()
        {
            // Sized has every value, flat lacks Depth and bare lacks the local resistance.
            var sized = Record(new DbRadiator { DbId = 5, Height = 500, Depth = 100, Length = 800, LocalResistanceCoefficient = 2 });
            var flat = Record(new DbRadiator { DbId = 6, Height = 500, Length = 800, LocalResistanceCoefficient = 2 });
            var bare = Record(new DbRadiator { DbId = 7, Height = 500, Depth = 100, Length = 800 });
            // Flat is placed twice, yet it must be reported once.
            _net.SetupGet(n => n.Nodes).Returns(new INode[] { Radiator(sized), Radiator(flat), Radiator(flat), Radiator(bare) });

            var group = new HtDbCalculationParametersChecks(_net.Object, new Acad.BuildingModel.IBuildingModelObject[0]);
            group.DoCheck();
            var checks = group.GetChildren<CaeBaseCheck>();
            var sizes = checks.OfType<HtRadiatorsSizesCheck>().Single();
            var resistances = checks.OfType<HtRadiatorsLocalResistanceCheck>().Single();

            // Errors point to catalogue ids rather than placed nodes.
            Assert.Equal(new[] { 6 }, sizes.ErrorList.Select(e => e.DataBaseErrorObjectId));
            Assert.Equal(new[] { 7 }, resistances.ErrorList.Select(e => e.DataBaseErrorObjectId));
            // One error (flat) and two successes (sized and bare, which has all its sizes).
            Assert.Equal((1, 2), (sizes.ErrorCount, sizes.CountSuccObject));
        }

        [Fact]
        public void A_heated_room_whose_devices_give_less_than_95_per_cent_of_its_heat_loss_is_an_error()
        {
            // 70 K over the air: each radiator gives its catalogue power
            var half = Record(new DbRadiator { DbId = 5, DbPower = 500, RadiatorType = RadiatorType.Convector });
            var less = Record(new DbRadiator { DbId = 6, DbPower = 450, RadiatorType = RadiatorType.Convector });
            var least = Record(new DbRadiator { DbId = 7, DbPower = 440, RadiatorType = RadiatorType.Convector });
            // 500 + 450 = 950 W is exactly 95 per cent of 1000 and passes; room 102 has 500 + 440
            // = 940 W and fails.
            var enough = Room("101", 1000, Radiator(half), Radiator(less));
            var short1 = Room("102", 1000, Radiator(half), Radiator(least));
            // Neither room 103, which has no devices, nor room 104, which has no heating
            // extension, is counted: there is one success and one error.
            var empty = Room("103", 1000);
            var unheated = new RoomContour(_net.Object) { TitleName = "104" };
            unheated.AreaObjects.Add(Radiator(least));
            _net.SetupGet(n => n.Nodes).Returns(new INode[] { enough, short1, empty, unheated });

            var group = new HtDevicesChecks(_net.Object, Mock.Of<IAcadNetService>());
            group.DoCheck();
            var check = group.GetChildren<CaeBaseCheck>().OfType<HeatingDeviceAndRoomHeatCheck>().Single();

            var error = Assert.Single(check.ErrorList);
            Assert.Same(short1, error.ErrorObject.Single());
            Assert.Contains("102", error.ErrorMsg);
            Assert.Equal((1, 1), (check.CountErrorObject, check.CountSuccObject));
        }

        private RoomContour Room(string name, double heatLoss, params Radiator[] devices)
        {
            var room = new RoomContour(_net.Object) { TitleName = name };
            // The heating extension carries the room's heat loss and its 18 °C air.
            room.AddChild(new HeatingRoomExtension(_net.Object) { Heat = heatLoss, AirTemperature = 18 });
            room.AreaObjects.AddRange(devices);
            return room;
        }

        private DbRadiator Record(DbRadiator row)
        {
            // Any lookup of this DbId returns a data object whose Object is the row itself.
            _net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(DbRadiator), row.DbId)).Returns(Mock.Of<IDataObject>(o => o.Object == row));
            return row;
        }

        private Radiator Radiator(DbRadiator record, double heat = 100)
        {
            // Heat defaults to 100 W where a test does not weigh it.
            return new Radiator(_net.Object, _container) { DbId = record.DbId, Heat = heat };
        }
    }
}
