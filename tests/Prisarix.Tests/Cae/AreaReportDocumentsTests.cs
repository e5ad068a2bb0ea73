using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using BimBuildingAreaContour = Prisarix.CAE.Contours.BimBuildingAreaContour;
using BimTerritoryAreaContour = Prisarix.CAE.Contours.BimTerritoryAreaContour;
using BimZoneAreaContour = Prisarix.CAE.Contours.BimZoneAreaContour;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.CAE.RoomsAndFloors;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The area reports' documents (the room explication and the penetrations report, ReportAreaDocumentCommand): the
    /// drawing's floors are laid into buildings by building index, floors in order of their number, each floor's records
    /// are put on its node and records outside every floor on the unattached node after them; one document is planned a
    /// node, named by the chain of its ancestors, a name taken before (in any case) gets a number, and with the non-empty
    /// scope a node without records below it is left out with its subtree. The full tree (territory specification, light
    /// report) nests the CAE's own building contour in the zone and territory contours drawn around it.
    /// </summary>
    public sealed class AreaReportDocumentsTests
    {
        [Fact]
        public void Floors_become_documents_under_their_buildings_named_by_their_ancestors()
        {
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<IRoomContour>()).Returns(new IRoomContour[0]);
            net.Setup(n => n.GetNodes<IBuildingModelFloorContour>()).Returns(new[] { Floor(2, 1), Floor(1, 2), Floor(1, 1), Floor(3, 1) });

            var tree = ReportAreaTreeBuilder.BuildByBuildingAndFloor<string>(net.Object, "ЗДАНИЕ 1");
            // the fill of the reports' commands: a floor's own records, none for building 3
            tree.FillFromContours<IBuildingModelFloorContour>(floor => floor.BuildingIndex == 3 ? new string[0] : new[] { $"b{floor.BuildingIndex}f{floor.RoomFloor}" });
            tree.AddToNodeOrUnattached(null, "outside");

            Assert.Equal(new[] { "b1f1", "b1f2", "b2f1", "outside" }, tree.CollectRootRecords());

            var all = ReportAreaDocumentPlanner.Plan(tree.GetDocumentRoots(), AncestorChainNaming.Instance, ".xml");
            Assert.Equal(new[]
            {
                "Здание 1.xml", "Здание 1 Этаж 1.xml", "Здание 1 Этаж 2.xml", "Здание 2.xml", "Здание 2 Этаж 1.xml",
                "Здание 3.xml", "Здание 3 Этаж 1.xml", "ЗДАНИЕ 1 (2).xml",
            }, all.Select(item => item.FileName));
            Assert.Equal(new int?[] { null, 0, 0, null, 3, null, 5, null }, all.Select(item => item.ParentIndex));
            Assert.Equal("ЗДАНИЕ 1 (2)", all.Last().Text);

            var nonEmpty = ReportAreaDocumentPlanner.Plan(tree.GetDocumentRoots(), AncestorChainNaming.Instance, ".xml", ReportAreaDocumentScope.NonEmptyNodes);
            Assert.Equal(new[] { "Здание 1.xml", "Здание 1 Этаж 1.xml", "Здание 1 Этаж 2.xml", "Здание 2.xml", "Здание 2 Этаж 1.xml", "ЗДАНИЕ 1 (2).xml" },
                nonEmpty.Select(item => item.FileName));
        }

        [Fact]
        public void The_full_area_tree_nests_a_building_in_the_zone_and_territory_drawn_around_it()
        {
            // the CAE's own contours of a territory, a zone in it and a building in the zone (as the drawing's net holds
            // them; the net gives the nodes of a kind by their type)
            var net = new Mock<IAcadNet>();
            var territory = new BimTerritoryAreaContour(net.Object) { Id = "T1" };
            var zone = new BimZoneAreaContour(net.Object) { Id = "Z1" };
            var building = new BimBuildingAreaContour(net.Object);
            territory.AreaObjects.AddRange(new IAreaObject[] { zone, building });
            zone.AreaObjects.Add(building);
            var nodes = new object[] { territory, zone, building, Floor(0, 1) };
            Nodes<IBimTerritoryAreaContour>(net, nodes);
            Nodes<IBimZoneAreaContour>(net, nodes);
            Nodes<IBimBuildingAreaContour>(net, nodes);
            Nodes<IBuildingModelFloorContour>(net, nodes);
            Nodes<IRoomContour>(net, nodes);

            var tree = ReportAreaTreeBuilder.BuildFull<string>(net.Object);

            var root = Assert.Single(tree.Roots);
            Assert.Equal("Территория T1", root.Name);
            var zoneNode = Assert.Single(root.ChildNodes);
            Assert.Equal("Зона Z1", zoneNode.Name);
            var buildingNode = Assert.Single(zoneNode.ChildNodes);
            Assert.Same(building, buildingNode.Contour);
            Assert.Equal("Этаж 1", Assert.Single(buildingNode.ChildNodes).Name);
        }

        private static void Nodes<T>(Mock<IAcadNet> net, object[] nodes) where T : class =>
            net.Setup(n => n.GetNodes<T>()).Returns(nodes.OfType<T>().ToList());

        private static IBuildingModelFloorContour Floor(int building, int floor) => Mock.Of<IBuildingModelFloorContour>(
            f => f.BuildingIndex == building && f.RoomFloor == floor && f.AreaContours == new System.Collections.Generic.List<IAreaContour>());
    }
}
