using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module;
using Prisarix.Common.Nets;
using Prisarix.Heating;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The stand pipe movement between floors (the service behind the "move stand pipes" window, which calls it with the
    /// floor the user chose as the source and the switches he set): the floors of a net are found by their markers and
    /// stand pipes, the floor below is the next lower one of the same building, and the checked stand pipes of the source
    /// are merged into the same stand pipe of the floor (same system, within 200 of the same place to the floor's
    /// marker), or copied onto it over its whole height where it has none and the pipe reaches the floor's side.
    /// </summary>
    public sealed class StandPipeMovementTests
    {
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };
        private readonly List<INode> _nodes = new();

        [Fact]
        public void Checked_stand_pipes_of_the_floor_below_merge_into_their_match_or_are_copied_over_the_whole_floor()
        {
            _net.SetupGet(n => n.Nodes).Returns(_nodes);
            TbFloorContour first = Floor(1, 1, 3000), second = Floor(1, 2, 3300), third = Floor(1, 3, 3300);
            Floor(2, 1, 3000);
            TbFloorMarker firstMarker = Marker(first, new Point3d(1000, 0, 0));
            TbFloorMarker secondMarker = Marker(second, new Point3d(5000, 0, 0));
            var merged = StandPipe(first, "Ст1", 1, new Point3d(1500, 200, 0));
            var copied = StandPipe(first, "Ст2", 1, new Point3d(3000, 0, 0));
            var startsAbove = StandPipe(first, "Ст3", 1, new Point3d(4000, 0, 0), down: 500);
            var otherSystem = StandPipe(first, "Ст4", 2, new Point3d(1500, 200, 0));
            var unchecked1 = StandPipe(first, "Ст5", 1, new Point3d(7000, 0, 0));
            var target = StandPipe(second, "old", 1, new Point3d(5550, 250, 0));
            var copy = new Mock<IMovableStandPipe>();
            copied.Setup(p => p.CreateCopy(false)).Returns(copy.Object);
            var service = new StandPipeMovementService();

            List<FloorItem> floors = service.GetFloorItems(_net.Object);
            FloorItem below = service.GetDownFloorItems(second);
            FloorItem floor = floors.Single(f => f.FloorContour == second);

            Assert.Equal(4, floors.Count);
            Assert.Same(first, below.FloorContour);
            Assert.Same(third, service.GetUpFloorItems(second).FloorContour);
            Assert.Null(service.GetDownFloorItems(first));
            Assert.Equal(5, below.Children.Count);
            below.Children.OfType<StandPipeItem>().Single(s => s.StandPipe == unchecked1.Object).IsChecked = false;

            service.MoveStandPipes(below, floor, isCombine: true, isTransfer: true, isCopyDeep: false, TransferMode.Up);

            target.VerifySet(p => p.Label = "Ст1");
            target.Verify(p => p.MoveStandPipe(merged.Object, firstMarker.AreaPosition, secondMarker.AreaPosition, false));
            target.Verify(p => p.SaveMe());
            copy.VerifySet(p => p.PipeHeightUp = 3300);
            copy.VerifySet(p => p.PipeHeightDown = 0);
            copy.Verify(p => p.SetFloorContour(second));
            copy.Verify(p => p.MoveStandPipe(copied.Object, new Point3d(1000, 0, 0), new Point3d(5000, 0, 0), true));
            copy.Verify(p => p.SaveMe());
            // a pipe of another system in the same place has no match and is copied (its copy refused here)
            otherSystem.Verify(p => p.CreateCopy(false), Times.Once);
            startsAbove.Verify(p => p.CreateCopy(It.IsAny<bool>()), Times.Never);
            unchecked1.Verify(p => p.CreateCopy(It.IsAny<bool>()), Times.Never);

            target.Verify(p => p.MoveStandPipe(It.IsAny<IMovableStandPipe>(), It.IsAny<Point3d>(), It.IsAny<Point3d>(), It.IsAny<bool>()), Times.Once);
        }

        [Fact]
        public void Each_pipe_of_a_twin_stand_pipe_follows_the_source_pipe_of_its_own_system()
        {
            var source = Twin(Pipe(1), Pipe(2));
            var moved = Twin(Pipe(2), Pipe(1));
            Point3d from = new(1000, 0, 0), to = new(5000, 0, 0);

            moved.MoveStandPipe(source, from, to, false);

            foreach (var pipe in moved.StandPipes)
            {
                var origin = source.StandPipes.Single(p => p.SystemId == pipe.SystemId);
                Mock.Get(pipe).Verify(p => p.MoveStandPipe(origin, from, to, false), Times.Once);
            }
        }

        private TbTwinStandPipe Twin(params ITbStandPipe[] pipes)
        {
            var twin = new TbTwinStandPipe(_net.Object, Mock.Of<IHtTwinStandPipeService>(), Mock.Of<IVerticalStructureNamesCache>(),
                                           Mock.Of<IWaterSystemService>());
            foreach (var pipe in pipes)
            {
                twin.AddChild(pipe);
            }

            return twin;
        }

        private ITbStandPipe Pipe(int system) =>
            Mock.Of<ITbStandPipe>(p => p.SystemId == system && p.Net == _net.Object && p.ContentList == new ObservableCollectionAcadObject(null));

        private TbFloorContour Floor(int building, int number, double height)
        {
            var floor = new TbFloorContour(_net.Object) { BuildingIndex = building, RoomFloor = number, FloorHeight = height };
            _nodes.Add(floor);
            // a floor is found through what stands on it: one stand pipe of no interest gives the floor its item
            if (number == 3 || building == 2)
            {
                StandPipe(floor, "x", 9, default);
            }

            return floor;
        }

        private TbFloorMarker Marker(TbFloorContour floor, Point3d position)
        {
            var marker = new TbFloorMarker(_net.Object);
            var drawn = new Mock<IWsWoWrapper>();
            drawn.Setup(w => w.GetWoPosition(ref It.Ref<bool>.IsAny)).Returns(position);
            marker.Attach(drawn.Object);
            marker.AreaContours.Add(floor);
            _nodes.Add(marker);
            return marker;
        }

        private Mock<IMovableStandPipe> StandPipe(TbFloorContour floor, string label, int system, Point3d position, double down = 0)
        {
            var pipe = new Mock<IMovableStandPipe>();
            pipe.SetupProperty(p => p.Label, label);
            pipe.SetupGet(p => p.SystemId).Returns(system);
            pipe.SetupGet(p => p.PipeHeightDown).Returns(down);
            pipe.SetupGet(p => p.AreaPosition).Returns(position);
            pipe.SetupGet(p => p.AreaContours).Returns(new List<IAreaContour> { floor });
            _nodes.Add(pipe.Object);
            return pipe;
        }
    }
}
