using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heat part of the heating calculation of a net (the heat calculator the full calculator runs after the
    /// hydraulics): each object takes the air temperature of its room, else the input's; along each ring the coolant
    /// reaches an object at the feed temperature less what the objects before it lost, an object on several rings takes
    /// the mean of its rings' temperatures weighted by the flow reaching it; and the devices are numbered once each,
    /// keeping the numbers they had.
    /// </summary>
    public sealed class HeatCalculationTests
    {
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };

        [Fact]
        public void Coolant_cools_along_each_ring_mixes_by_flow_where_rings_meet_and_devices_are_numbered_once()
        {
            var riser = Trace(flow: 100, loss: 2);
            var radiator = Device(loss: 10, number: 0, room: 22);
            var branch = Trace(flow: 100, loss: 1);
            var main = Trace(flow: 300, loss: 4);
            var shared = Trace(flow: 400, loss: 0);
            var numbered = Device(loss: 0, number: 5);
            var last = Device(loss: 0, number: 0);
            var input = Mock.Of<IHeatingInput>(i => i.FeedTemperature == 90 && i.AirTemperature == 18 && i.Net == _net.Object);
            var network = new Mock<IHeatingCalcNetwork>();
            network.SetupGet(n => n.Input).Returns(input);
            network.SetupGet(n => n.ModelObjects).Returns(new List<IHeatingCalcModelObject> { riser.Object, radiator.Object, main.Object });
            network.SetupGet(n => n.Rings).Returns(new List<IHeatingCirculatingRing>
            {
                Ring(riser, radiator, branch, shared, numbered),
                Ring(main, shared, radiator, last),
            });

            new HeatCalculator().CalcNetwork(network.Object);

            Assert.Equal((18.0, 22.0, 18.0), (riser.Object.AirTemperature, radiator.Object.AirTemperature, main.Object.AirTemperature));
            Assert.Equal(90, riser.Object.InTemperature);
            // ring one: 90 - 2 - 10 - 1 = 77 after 100 kg/h; ring two: 90 - 4 = 86 after 300 kg/h
            Assert.Equal(83.75, shared.Object.InTemperature, 9);
            // ring one: 88 after 100 kg/h; ring two: 86 after 400 kg/h
            Assert.Equal((88 * 100 + 86 * 400) / 500.0, radiator.Object.InTemperature, 9);
            riser.Verify(t => t.CalcTemperatureLoss(100, 90));
            Assert.Equal((1, 5, 2), (radiator.Object.Number, numbered.Object.Number, last.Object.Number));
        }

        [Fact]
        public void A_new_device_takes_a_number_that_no_other_device_holds()
        {
            var added = Device(loss: 0, number: 0);
            var numbered = Device(loss: 0, number: 1);

            new HeatCalculator().NumerateDevices(new[] { Ring(added, numbered) });

            Assert.Equal((2, 1), (added.Object.Number, numbered.Object.Number));
        }

        private static IHeatingCirculatingRing Ring(params Mock[] objects)
        {
            var list = new List<IHeatingCalcModelObject>();
            foreach (var o in objects)
            {
                list.Add((IHeatingCalcModelObject)o.Object);
            }

            return Mock.Of<IHeatingCirculatingRing>(r => r.Objects == list);
        }

        private static Mock<IHeatingCalcTraceModelObject> Trace(double flow, double loss)
        {
            var trace = new Mock<IHeatingCalcTraceModelObject> { DefaultValue = DefaultValue.Mock };
            trace.SetupProperty(t => t.InTemperature);
            trace.SetupProperty(t => t.AirTemperature);
            trace.SetupGet(t => t.CoolantFlow).Returns(flow);
            trace.Setup(t => t.CalcTemperatureLoss(It.IsAny<double>(), It.IsAny<double>())).Returns(loss);
            return trace;
        }

        private Mock<IHeatingCalcDeviceModelObject> Device(double loss, int number, double? room = null)
        {
            var device = new Mock<IHeatingCalcDeviceModelObject> { DefaultValue = DefaultValue.Mock };
            device.SetupProperty(d => d.InTemperature);
            device.SetupProperty(d => d.AirTemperature);
            device.SetupProperty(d => d.Number, number);
            device.Setup(d => d.CalcTemperatureLoss(It.IsAny<double>(), It.IsAny<double>())).Returns(loss);
            if (room != null)
            {
                // the device's owner on the plan stands in a heated room with its own air temperature
                var owner = new GlobalId(default, 40 + number);
                var contour = new RoomContour(_net.Object);
                contour.AddChild(new HeatingRoomExtension(_net.Object) { AirTemperature = room });
                var placed = Mock.Of<IAreaObject>(a => a.AreaContours == new List<IAreaContour> { contour });
                device.SetupGet(d => d.ModelObject.Owner).Returns(owner);
                _net.Setup(n => n.OpenObject(owner)).Returns(Mock.Of<IAcadObject>(o => o.MainOwner == placed));
            }

            return device;
        }
    }
}
