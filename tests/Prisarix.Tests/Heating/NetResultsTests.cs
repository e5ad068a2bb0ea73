using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.Services;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The results of a calculated heating net that the common heating report's update command puts in its results and
    /// pipe type records: the power and flow leaving the input, the largest flow and least loss of the net's sections
    /// (a section shared by several rings counted once), the volume of the sections, devices and input, the resistance of
    /// the main ring, and the net's pipe sorts numbered in the order met.
    /// </summary>
    public sealed class NetResultsTests
    {
        [Fact]
        public void A_nets_results_count_each_section_once_and_number_its_pipe_sorts_in_order()
        {
            IHeatingSegment first = Section(1, flow: 420.04, loss: 12000, volume: 3), second = Section(2, flow: 150, loss: 4000.126, volume: 1.5);
            var root = Mock.Of<IHeatingCalcModelObject>(r => r.ChildrenVertices == new List<IHeatingCalcModelObject>
            {
                Trace(heat: 6000, flow: 250.123, "Steel"), Trace(heat: 4000, flow: 170.456, "Copper"), Mock.Of<IHeatingCalcDeviceModelObject>(),
            });
            var network = Mock.Of<IHeatingCalcNetwork>(n =>
                n.Root == root
                && n.Rings == new List<IHeatingCirculatingRing>
                {
                    Mock.Of<IHeatingCirculatingRing>(r => r.Segments == new[] { first, second }),
                    Mock.Of<IHeatingCirculatingRing>(r => r.Segments == new[] { Section(1, 420.04, 12000, 3) }),
                }
                && n.MainRing == Mock.Of<IHeatingCirculatingRing>(r => r.PreassureLoss == 16000.456)
                && n.Input.Volume == 20
                && n.ModelObjects == new List<IHeatingCalcModelObject>
                {
                    Trace(0, 0, "Copper"), Trace(0, 0, null), Trace(0, 0, "Steel"), Trace(0, 0, "PEX"), Device(2.5), Device(1.5),
                });

            Assert.Equal((10000.0, 420.58), (network.GetHeat(), network.GetCoolantFlow()));
            Assert.Equal((420.0, 4000.13), (network.GetFullFlow(), network.GetMinResistance()));
            Assert.Equal(3 + 1.5 + 2.5 + 1.5 + 20, network.GetFullVolume());
            Assert.Equal(16000.46, network.GetHydralicResistanceDeviceAndHeat());
            Assert.Equal(new[] { "1 Copper", "2 Steel", "3 PEX" }, network.GetPipeTypes().Select(p => p.Key + " " + p.Value));
            Assert.Equal(0, Mock.Of<IHeatingCalcNetwork>().GetHydralicResistanceDeviceAndHeat());
        }

        private static IHeatingSegment Section(int number, double flow, double loss, double volume) =>
            Mock.Of<IHeatingSegment>(s => s.Section == number && s.CoolantFlow == flow && s.PressureLossSum == loss && s.Volume == volume);

        private static IHeatingCalcTraceModelObject Trace(double heat, double flow, string sort)
        {
            IDbPipe pipe = sort == null ? null : Mock.Of<IDbPipe>(p => p.DbSort == sort);
            return Mock.Of<IHeatingCalcTraceModelObject>(t => t.Heat == heat && t.CoolantFlow == flow && t.Pipe == pipe);
        }

        private static IHeatingCalcModelObject Device(double volume)
        {
            var device = new Mock<IHeatingCalcDeviceModelObject>();
            device.As<IHeatingDevice>().SetupGet(d => d.Volume).Returns(volume);
            return device.Object;
        }
    }
}
