/*
 * All tests share one mocked net, and every node the helpers create lands in _nodes, the list the
 * net returns as Nodes. Joint hangs a joint under its owner's links. Segment links two joints and
 * records the cords appended to its trace. Port ties a port to an outlet and, through its master's
 * MainOwner, to a cabinet. Floor and Riser give the objects used by estimation. Trace switches the
 * settings' routing method for a single AutoTrace run and then restores the previous method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Prisarix.SCS.Module;
using Prisarix.SCS.TraceModule;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS cable laying (IScsAutoTracer.AutoTrace, which the SCS update and the cable journals run), with the
    /// routing method chosen on the SCS settings page (ScsValueSettingService). Precise: from each cabinet's joint the
    /// shortest way over the trace graph is found to the joints of the outlets whose ports hang on that cabinet; the
    /// port gets the way's length and the posts along it, the cords go into the SCS trace segments of the way, and a
    /// port that no way reaches keeps the length -1, which the SCS check's trace child reports. Estimation: the plan
    /// distance along the axes plus the drops from the floor height, with the settings' reserve in percent; between
    /// floors, through the shortest riser with parts on both floors, plus the slab.
    /// </summary>
    public sealed class ScsAutoTracerTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this list holds only the nodes of the
        /// current test.
        /// </summary>
        private readonly List<INode> _nodes = new List<INode>();
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet>();
        private readonly Mock<IScsCanalFillerService> _filler = new Mock<IScsCanalFillerService>();
        private readonly ScsValueSettingService _settings;

        public ScsAutoTracerTests()
        {
            _net.SetupGet(n => n.Nodes).Returns(_nodes);
            _net.SetupGet(n => n.ModelObjects).Returns(Mock.Of<IModelRepository>());
            _net.SetupGet(n => n.ModelAreaData).Returns(Mock.Of<IModelAreaData>());
            // The settings service gets a factory whose NewNet returns the shared net.
            _settings = new ScsValueSettingService(Mock.Of<IAcadNetFactory>(f => f.NewNet() == _net.Object));
        }

        [Fact]
        public void Precise_routing_gives_a_port_the_shortest_way_over_the_traces_and_leaves_an_unreached_port_at_minus_one()
        {
            var cabinet = Node<IScsShell>();
            var outlet = Node<IAcadNode>();
            var farOutlet = Node<IAcadNode>();
            var j0 = Joint(cabinet.Object);
            var j1 = Joint();
            var j2 = Joint(outlet.Object);
            Joint(farOutlet.Object);
            var appended = new List<CableSettings>();
            // The way through j1 is 3000 + 4000 = 7000, which beats the direct segment of 10000.
            var first = Segment(j0, j1, 3000, appended);
            var second = Segment(j1, j2, 4000, appended);
            var direct = Segment(j0, j2, 10000, appended);
            // The port's cord record has a count of 2. farPort has no cord, and its outlet's joint
            // is linked to no segment.
            var port = Port(cabinet.Object, outlet.Object, new ScsCord(_net.Object), 2);
            var farPort = Port(cabinet.Object, farOutlet.Object, null, 1);

            Trace(TraceRoutingMethodEnum.Precise);

            Assert.Equal(7000, port.Object.CabelLength);
            // the posts run from the outlet back to the cabinet
            Assert.Equal(new[] { second.Post, first.Post }, port.Object.PostsWay);
            // The cords are appended to the segments in order from the cabinet, and each carries
            // the cord count of 2.
            Assert.Equal(new[] { first.Segment.SegmentId, second.Segment.SegmentId }, appended.Select(a => a.SegId));
            Assert.All(appended, a => Assert.Equal(2, a.CableCount));
            Assert.All(appended, a => Assert.Equal(ApplicationTypeEnum.ScsEquipment, a.AppType));
            direct.Trace.Verify(t => t.AppendCable(It.IsAny<CableSettings>()), Times.Never);
            Assert.Equal(-1, farPort.Object.CabelLength);
            Assert.Empty(farPort.Object.PostsWay);
            // The reached port is modified once, and the canal filler runs once for the net.
            port.Verify(p => p.Modify(), Times.Once);
            _filler.Verify(f => f.FillCanals(_net.Object), Times.Once);

            // the SCS check's trace child then names the unreached port's outlet
            _net.Setup(n => n.GetNodes<IScsPort>()).Returns(new[] { port.Object, farPort.Object });
            // The check is built on the same net and found among its children by type name.
            var traceCheck = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                .Single(c => c.GetType().Name == "CheckTraceForAllPorts");
            traceCheck.DoCheck();
            // The reached port counts as the one success, and the single error names farPort's
            // outlet.
            Assert.Equal(1, traceCheck.CountSuccObject);
            Assert.Same(farOutlet.Object, Assert.Single(Assert.Single(traceCheck.ErrorList).ErrorObject));
        }

        [Fact]
        public void Precise_routing_lays_a_port_once_when_both_joints_of_its_cabinet_reach_it()
        {
            var cabinet = Node<IScsShell>();
            var outlet = Node<IAcadNode>();
            // Both joints belong to the one cabinet: front reaches the outlet in 3000 and back in
            // 5000.
            var front = Joint(cabinet.Object);
            var back = Joint(cabinet.Object);
            var j1 = Joint(outlet.Object);
            var appended = new List<CableSettings>();
            var fromFront = Segment(front, j1, 3000, appended);
            Segment(back, j1, 5000, appended);
            var port = Port(cabinet.Object, outlet.Object, new ScsCord(_net.Object), 1);

            Trace(TraceRoutingMethodEnum.Precise);

            // The port is laid once, with the shorter length, and only the front segment receives
            // the cord.
            Assert.Equal(3000, port.Object.CabelLength);
            Assert.Equal(new[] { fromFront.Segment.SegmentId }, appended.Select(a => a.SegId));
        }

        [Fact]
        public void Estimation_takes_the_axis_distance_and_the_drops_from_the_floor_with_the_reserve_and_skips_other_buildings()
        {
            var floor = Floor(1);
            var cabinet = Node<IScsShell>(true);
            Place(cabinet, floor, 0, 0);
            var outlet = Node<IAcadNode>(true);
            Place(outlet, floor, 3000, 4000);
            var elsewhere = Node<IAcadNode>(true);
            // Floor(2) belongs to building 2, so this outlet is in a building other than the
            // cabinet's.
            Place(elsewhere, Floor(2), 100, 100);
            var port = Port(cabinet.Object, outlet.Object, null, 1);
            var otherBuilding = Port(cabinet.Object, elsewhere.Object, null, 1);
            _settings.ReserveForEstMethod = 20;

            Trace(TraceRoutingMethodEnum.Estimation);

            // 3000 + 4000 along the axes, a 3000 drop at each end from the floor height: 13000, and 20 % more
            Assert.Equal(15600, port.Object.CabelLength, 6);
            // Estimation leaves a port whose outlet is in another building at -1.
            Assert.Equal(-1, otherBuilding.Object.CabelLength);
        }

        [Fact]
        public void Estimation_between_floors_goes_through_the_shortest_riser_that_reaches_both_and_adds_the_slab()
        {
            // Both floors belong to building 1 and sit on sheets 1 and 2. The first floor's
            // absolute height of 3300 is 300 above the ground floor's own height of 3000.
            var ground = Floor(1, paper: 1, level: 1, absoluteHeight: 0);
            var first = Floor(1, paper: 2, level: 2, absoluteHeight: 3300);
            var cabinet = Node<IScsShell>(true);
            Place(cabinet, ground, 0, 0);
            var outlet = Node<IAcadNode>(true);
            Place(outlet, first, 5000, 2000);
            // Its index 1 matches the floors' building, and the net's vertical structure data
            // returns it.
            var building = new VerticalStructuresBuilding { BuildingIndex = 1 };
            Riser(building, "С3", ground, 10000, 0);
            Riser(building, "С3", first, 10000, 0);
            Riser(building, "С2", ground, 500, 0);
            Riser(building, "С1", ground, 1000, 2000);
            Riser(building, "С1", first, 1000, 2000);
            _net.SetupGet(n => n.ModelVerticalStructData)
                .Returns(Mock.Of<IModelVerticalStructData>(d => d.VerticalStructuresBuildings == new[] { building }));
            var port = Port(cabinet.Object, outlet.Object, null, 1);
            // A zero reserve keeps the expected length exact.
            _settings.ReserveForEstMethod = 0;

            Trace(TraceRoutingMethodEnum.Estimation);

            // cabinet to riser С1 on the ground floor: 3000 along the axes and a 3000 drop at each end; riser to outlet
            // on the first floor: 4000 and two drops; the slab: 3300 between the floors less the ground floor's 3000.
            // С2 stands on one floor only, and the way through С3 is 29000 + 300.
            Assert.Equal(9000 + 10000 + 300, port.Object.CabelLength, 6);
        }

        private void Trace(TraceRoutingMethodEnum method)
        {
            // SetCursor returns a disposable so the tracer can restore the cursor.
            var cursor = new Mock<ICursor>();
            cursor.Setup(c => c.SetCursor(It.IsAny<Cursors>())).Returns(Mock.Of<IDisposable>());
            IScsAutoTracer tracer = new ScsAutoTracer(_settings, _filler.Object, Mock.Of<IAcadNetService>(), cursor.Object);
            var before = _settings.TraceRoutingMethod;
            // The previous method is restored in finally, so an exception in AutoTrace does not
            // leave the shared settings changed.
            _settings.TraceRoutingMethod = method;
            try
            {
                tracer.AutoTrace(_net.Object);
            }
            finally
            {
                _settings.TraceRoutingMethod = before;
            }
        }

        private Mock<T> Node<T>(bool inArea = false) where T : class, INode
        {
            // inArea adds IAreaObject with a tracked AreaContoursTypeAttached property and the
            // shared net as its Net.
            var node = new Mock<T>();
            if (inArea)
            {
                node.As<IAreaObject>().SetupProperty(a => a.AreaContoursTypeAttached);
                node.As<IAreaObject>().SetupGet(a => a.Net).Returns(_net.Object);
            }

            // An owner-aware node list gives each node its Nodes, so that Joint and Segment can
            // add links to it.
            var links = new NodeListWithOwner(node.Object);
            node.SetupGet(n => n.Nodes).Returns(links);
            _nodes.Add(node.Object);
            return node;
        }

        private static IScsFloorContour Floor(int building, int paper = 0, int level = 1, double absoluteHeight = 0)
        {
            var floor = new Mock<IScsFloorContour>();
            // A floor height of 3000 is the drop added at each end in the estimation tests.
            floor.SetupGet(f => f.FloorHeightMm).Returns(3000);
            floor.SetupGet(f => f.AcId).Returns(new GlobalId(default, paper));
            var buildingFloor = floor.As<IBuildingModelFloorContour>();
            buildingFloor.SetupGet(f => f.BuildingIndex).Returns(building);
            buildingFloor.SetupGet(f => f.RoomFloor).Returns(level);
            buildingFloor.SetupGet(f => f.FloorAbsolutHeight).Returns(absoluteHeight);
            buildingFloor.SetupGet(f => f.FloorHeight).Returns(3000);
            return floor.Object;
        }

        // A part of a riser (vertical structure) on a floor, as the net's vertical structure data lists it.
        private void Riser(VerticalStructuresBuilding building, string name, IScsFloorContour floor, double x, double y)
        {
            var part = Node<IVerticalStructureObject>(true);
            Place(part, floor, x, y);
            part.SetupGet(p => p.PostName).Returns(name);
            // The floor contour is cast to the building-model interface that Floor also sets up on
            // the same mock.
            part.SetupGet(p => p.FloorContour).Returns((IBuildingModelFloorContour)floor);
            building.AddVerticalStructureObject(part.Object);
        }

        private static void Place<T>(Mock<T> node, IScsFloorContour floor, double x, double y) where T : class
        {
            node.As<IAreaObject>().SetupGet(a => a.AreaContours).Returns(new List<IAreaContour> { floor });
            node.As<IAreaObject>().SetupGet(a => a.AreaPosition).Returns(new Point3d(x, y));
            // The object's AcId carries its floor's sheet id.
            node.As<IAreaObject>().SetupGet(a => a.AcId).Returns(new GlobalId(default, floor.AcId.paperId));
        }

        private IJointObject Joint(INode owner = null)
        {
            var joint = Node<IJointObject>();
            // DijkstraId is a tracked property, so a value written to it can be read back.
            joint.SetupProperty(j => j.DijkstraId);
            // Adding the joint to its owner's links is what marks it as the joint of the cabinet
            // or the outlet.
            owner?.Nodes.Add(joint.Object);
            return joint.Object;
        }

        private (ITraceSegment Segment, Mock<IScsWireTraceSegment> Trace, IWcPostObject Post) Segment(
            IJointObject from, IJointObject to, double length, List<CableSettings> appended)
        {
            var trace = new Mock<IScsWireTraceSegment>();
            // The trace also implements IWcPostObject, so the same object is the post that the
            // port's PostsWay is expected to list.
            trace.As<IWcPostObject>();
            trace.Setup(t => t.AppendCable(It.IsAny<CableSettings>())).Callback<CableSettings>(appended.Add);
            var segment = Node<ITraceSegment>();
            segment.SetupGet(s => s.Length).Returns(length);
            // _nodes.Count is read once, at Setup time, after the segment itself has been added,
            // so every segment gets its own id.
            segment.SetupGet(s => s.SegmentId).Returns(_nodes.Count);
            segment.SetupGet(s => s.RealTrace).Returns(trace.Object);
            segment.Setup(s => s.Content<WireTraceSegmentData>()).Returns(new WireTraceSegmentData());
            // The two joint links are what make the segment an edge between them.
            segment.Object.Nodes.Add(from);
            segment.Object.Nodes.Add(to);
            return (segment.Object, trace, (IWcPostObject)trace.Object);
        }

        private Mock<IScsPort> Port(IAcadObject cabinet, IAcadNode outlet, ScsCord cord, int count)
        {
            var panel = new Mock<IAcadMasterSlaveObject>();
            // The tracer finds a port's cabinet through the MainOwner of the port's master.
            panel.SetupGet(p => p.MainOwner).Returns(cabinet);
            var port = Node<IScsPort>();
            // CabelLength is a tracked property, so the length the tracer writes can be asserted.
            port.SetupProperty(p => p.CabelLength);
            port.SetupGet(p => p.Master).Returns(panel.Object);
            port.SetupGet(p => p.MainAcadNodeOwner).Returns(outlet);
            port.SetupGet(p => p.MainOwner).Returns(outlet);
            // The same list instance is returned on every read, so the posts the tracer adds stay
            // visible to the test.
            port.SetupGet(p => p.PostsWay).Returns(new List<IWcPostObject>());
            var cords = new List<CabelRecord>();
            // Without a cord, UsingCords is an empty list.
            if (cord != null)
            {
                cords.Add(new CabelRecord { UsingCord = cord, CabelCount = count });
            }

            port.SetupGet(p => p.UsingCords).Returns(cords);
            return port;
        }
    }
}
