using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The checks the heating calculation runs on its networks before it calculates (the network checker over the checks
    /// the full calculator lists, in its order): a floor without a marker and a network without objects or rings are
    /// critical (the first is told, its objects shown, and the calculation stops; a network without rings is marked),
    /// a heating device that no network reaches is not (the reachable objects are shown, a device by its own model,
    /// and the calculation goes on); every failed check is printed.
    /// </summary>
    public sealed class CalcNetworkChecksTests
    {
        private readonly Mock<IMessageBox> _messages = new();
        private readonly Mock<ICadShowOnPlanService> _show = new();
        private readonly Mock<IAcadHighlightManager> _console = new();
        private readonly List<IBuildingModelFloorWrapper> _floors = new();
        private readonly List<IBuildingModelObject> _objects = new();
        private readonly IBuildingModelBuilding _building;

        public CalcNetworkChecksTests()
        {
            _building = Mock.Of<IBuildingModelBuilding>(b => b.Floors == _floors && b.AllObjects == _objects);
        }

        private static List<IHeatingCalcNetworksCheck> Checks() =>
            new() { new BuildingModelValidCheck(), new NetworksValidCheck(), new NetworksAllObjectsReachableCheck() };

        [Fact]
        public void An_unreached_device_shows_the_reached_objects_and_a_floor_without_marker_stops_the_calculation()
        {
            Floor(1, marked: true);
            var reached = Device(new GlobalId(default, 11));
            var unreached = Device(new GlobalId(default, 12));
            var network = Network(rings: 1, reached);
            var checker = new HeatingCalcNetworkChecker(_show.Object, _messages.Object, Mock.Of<ICwCadDocService>(), _console.Object);

            Assert.True(checker.CheckNetworksOnRealModel(Mock.Of<IAcadNet>(), new List<IHeatingCalcNetwork> { network.Object }, Checks()));
            _show.Verify(s => s.ShowObjects(It.Is<IReadOnlyList<GlobalId>>(ids => ids.Single().paperId == 11),
                It.Is<ShowObjectSettings>(c => c.Color == HeatingCalcNetworkChecker.ReachableColor)));
            _messages.VerifyNoOtherCalls();
            _console.Verify(c => c.AcadConsolePrint(It.Is<string>(t => t.Contains(new NetworksAllObjectsReachableCheck().ErrorMessage))));

            Floor(2, marked: false);
            Floor(4, marked: false);
            var ringless = Network(rings: 0, unreached);
            var networks = new List<IHeatingCalcNetwork> { network.Object, ringless.Object };

            Assert.False(checker.CheckNetworksOnRealModel(Mock.Of<IAcadNet>(), networks, Checks()));
            string told = (string)_messages.Invocations.Single().Arguments[0];
            Assert.Contains("2, 4", told);
            Assert.Equal(TbFloorMarker.ErrorMessageForMissingMarkers(new[] { 2, 4 }), told);
            ringless.VerifySet(n => n.HasCriticalErrors = true);
            network.VerifySet(n => n.HasCriticalErrors = It.IsAny<bool>(), Times.Never);
            // no network, no check
            Assert.True(checker.CheckNetworksOnRealModel(Mock.Of<IAcadNet>(), new List<IHeatingCalcNetwork>(), Checks()));
            // the first run printed one failure, the second two (the ringless network reaches the other device)
            Assert.Equal(3, _console.Invocations.Count);
        }

        private void Floor(int number, bool marked)
        {
            var floor = new Mock<IBuildingModelFloorWrapper> { DefaultValue = DefaultValue.Mock };
            floor.SetupGet(f => f.FloorContour.RoomFloor).Returns(number);
            floor.SetupGet(f => f.Marker).Returns(marked ? Mock.Of<IFloorMarker>() : null);
            _floors.Add(floor.Object);
        }

        // a heating device of the building model, shown on the plan through its device model's view
        private IHeatingDeviceModelObject Device(GlobalId shownAs)
        {
            var view = new Mock<IBuildingModelObjectView>();
            view.As<IAcadNode>().SetupGet(n => n.AcId).Returns(shownAs);
            var model = new Mock<IBuildingModelObject>();
            model.Setup(m => m.ViewCreator.ProvideView(It.IsAny<IAcadNet>(), model.Object)).Returns(view.Object);
            var device = Mock.Of<IHeatingDeviceModelObject>(d => d.DeviceModel == model.Object);
            _objects.Add(device);
            return device;
        }

        private Mock<IHeatingCalcNetwork> Network(int rings, params IBuildingModelObject[] reached)
        {
            var network = new Mock<IHeatingCalcNetwork>();
            network.SetupGet(n => n.BuildingModel).Returns(_building);
            network.SetupGet(n => n.ModelObjects).Returns(reached.Select(o => Mock.Of<IHeatingCalcModelObject>(c => c.ModelObject == o)).ToList());
            network.SetupGet(n => n.ReachableObjects).Returns(reached.ToList());
            network.SetupGet(n => n.Rings).Returns(Enumerable.Range(0, rings).Select(_ => Mock.Of<IHeatingCirculatingRing>()).ToList());
            return network;
        }
    }
}
