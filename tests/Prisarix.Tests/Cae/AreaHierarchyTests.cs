/*
 * Builds area hierarchies from mocked contours and markers, using the same creators, parent
 * provider and resolvers in each test. It then checks the tree, the selection window's view model
 * and the placement transforms. Contours are axis-aligned squares whose AreaObjects list
 * everything drawn inside them, nested or not, which leaves nearest containment to the builder.
 * Markers tie each contour to a position and a facing direction. The second test traces a
 * quarter-turned building and a raised floor through the transforms. The third checks that, with
 * no stored matrices, no matrix is chosen and the window cannot accept.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Output;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.ExplicitParents;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The area hierarchy the 3D model of the site is built from (the first step of CW_GEN_MODEL: AreaHierarchyBuilder
    /// with the node creators, the floors' parent provider and the containment and marker resolvers the program
    /// registers): only contours with a main alignment marker take part; a contour is the child of the nearest contour
    /// around it that may hold its kind (a territory or zone holds zones and buildings, a building its floors), and a
    /// floor drawn inside another building than its building number names has two parents and is left out with a warning.
    /// The selection window's view model takes the single root and the contours checked under it, and each contour is placed
    /// relative to the root: through its parent, turned about its own marker as the marker is turned, and a floor lifted
    /// by its absolute height.
    /// </summary>
    public sealed class AreaHierarchyTests
    {
        [Fact]
        public void Contours_nest_in_the_nearest_contour_that_may_hold_them_and_a_floor_of_two_buildings_is_left_out()
        {
            // The territory spans 0 to 100000 on both axes, and the zone at 10000 to 60000 holds
            // both buildings. Z2, at 70000 to 90000, lies beside them.
            var territory = Contour<IBimTerritoryAreaContour>(0, 100000, c => c.Setup(t => t.Id).Returns("T1"));
            var zone = Contour<IBimZoneAreaContour>(10000, 60000, c => c.Setup(z => z.Id).Returns("Z1"));
            var unmarked = Contour<IBimZoneAreaContour>(70000, 90000, c => c.Setup(z => z.Id).Returns("Z2"));
            var building1 = Contour<IBimBuildingAreaContour>(20000, 30000, c => c.Setup(b => b.Id).Returns(1));
            var building2 = Contour<IBimBuildingAreaContour>(40000, 50000, c => c.Setup(b => b.Id).Returns(2));
            // Floor 1 of building 1 is drawn within building 1's square, which runs from 20000 to
            // 30000.
            var floor1 = Floor(21000, 29000, 1, 1);
            // floor 2 of building 1, drawn inside building 2
            var floor2 = Floor(41000, 49000, 1, 2);
            // The territory and the zone list everything within them, not only their direct
            // children.
            Holds(territory, zone, unmarked, building1, building2, floor1, floor2);
            Holds(zone, building1, building2, floor1, floor2);
            Holds(building1, floor1);
            Holds(building2, floor2);
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<ILocalCoordinateSystemContour>())
                .Returns(new ILocalCoordinateSystemContour[] { territory, zone, unmarked, building1, building2, floor1, floor2 });
            // Z2 gets no marker, so it takes no part in the hierarchy.
            net.Setup(n => n.GetNodes<IFloorMarker>()).Returns(new ILocalCoordinateSystemContour[] { territory, zone, building1, building2, floor1, floor2 }.Select(Marker).ToList());
            var builder = new AreaHierarchyBuilder(
                new INodeCreator[] { new TerritoryNodeCreator(), new ZoneNodeCreator(), new BuildingNodeCreator(), new FloorNodeCreator() },
                new IExplicitParentProvider[] { new FloorExplicitParentProvider() }, new ContourContainmentResolver(), new HierarchyContourMarkerResolver());
            var diagnostics = new List<OperationOutputEntry>();

            var model = builder.Build(net.Object, diagnostics);

            // The territory is the only root, and Z2 is missing from it, which leaves the zone as
            // its single child.
            var root = Assert.IsType<TerritoryNode>(Assert.Single(model.Items));
            Assert.Equal("T1", root.Id);
            var zoneNode = Assert.IsType<ZoneNode>(Assert.Single(root.Children));
            Assert.Equal("Z1", zoneNode.Id);
            Assert.Equal(new[] { 1, 2 }, zoneNode.Children.Cast<BuildingNode>().Select(building => building.Id));
            // Only floor 1 sits under building 1. Floor 2 names building 1 but lies in building 2,
            // so it has two parents and is placed under neither.
            Assert.Equal(new FloorId(1, 1), Assert.IsType<FloorNode>(Assert.Single(zoneNode.Children[0].Children)).Id);
            Assert.Empty(zoneNode.Children[1].Children);
            Assert.Equal(2, diagnostics.Count);
            Assert.All(diagnostics, entry => Assert.Equal(OutputLevel.Warning, entry.Level));
            // Contours left out of the hierarchy get no marker entry, whether they were dropped
            // for two parents or for having no marker.
            Assert.False(model.MarkerByContour.ContainsKey(floor2));
            Assert.False(model.MarkerByContour.ContainsKey(unmarked));
        }

        [Fact]
        public void The_selection_takes_every_contour_under_the_root_and_a_child_follows_its_parents_marker_and_a_floor_its_height()
        {
            var territory = Contour<IBimTerritoryAreaContour>(0, 100000, c => c.Setup(t => t.Id).Returns("T1"));
            var building = Contour<IBimBuildingAreaContour>(20000, 30000, c => c.Setup(b => b.Id).Returns(1));
            // The floor belongs to building 1 as floor 1 and stands at an absolute height of 3000.
            var floor = Contour<IBuildingModelFloorContour>(21000, 29000, c =>
            {
                c.SetupGet(f => f.BuildingIndex).Returns(1);
                c.SetupGet(f => f.RoomFloor).Returns(1);
                c.SetupGet(f => f.FloorAbsolutHeight).Returns(3000);
            });
            Holds(territory, building, floor);
            Holds(building, floor);
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<ILocalCoordinateSystemContour>()).Returns(new ILocalCoordinateSystemContour[] { territory, building, floor });
            // the building's marker turned a quarter round: the building and what it holds turn about it
            net.Setup(n => n.GetNodes<IFloorMarker>()).Returns(new[]
            {
                Marker(territory, new Point3d(0, 0, 0), new Point3d(1, 0, 0)),
                Marker(building, new Point3d(20000, 20000, 0), new Point3d(0, 1, 0)),
                Marker(floor, new Point3d(21000, 21000, 0), new Point3d(1, 0, 0)),
            });
            var model = new AreaHierarchyBuilder(
                new INodeCreator[] { new TerritoryNodeCreator(), new ZoneNodeCreator(), new BuildingNodeCreator(), new FloorNodeCreator() },
                new IExplicitParentProvider[] { new FloorExplicitParentProvider() }, new ContourContainmentResolver(), new HierarchyContourMarkerResolver())
                .Build(net.Object, new List<OperationOutputEntry>());
            var matrix = new AreaHierarchyInsertAreaMatrix();
            // Storage offers the same single matrix for any node, and the window is expected to
            // take it as the selected matrix below.
            var storage = Mock.Of<IAreaHierarchyTransformationStorageService>(s => s.GetMatrices(It.IsAny<AreaHierarchyNode>()) == new[] { matrix });

            var window = new HierarchySelectionViewModel(model, storage);
            Assert.Same(model.Items[0], window.SelectedRootItem.Node);
            // the window's tree checks the contours under the root as the user sees them checked, then tells the view model
            foreach (var contour in window.SelectionRoot.GetChildrenRecursively<HierarchyContourSelectionItem>())
                contour.IsChecked = true;
            window.UpdateSelection();
            Assert.True(window.CanAccept, window.SelectionText);
            Assert.Same(matrix, window.SelectedTransformMatrix);
            var selection = window.CreateSelection();
            Assert.Same(model.Items[0], selection.Root);
            // The territory, the building and the floor are each selected once, giving three
            // contours across all nodes.
            Assert.Equal(3, selection.ContoursByNode.Values.Sum(contours => contours.Count));

            // Placement combines the selection with the model's maps of nested contours and
            // markers.
            var placed = new HierarchyContourTransformationsCalculator(model, selection, model.NestedContoursByContour, model.MarkerByContour).Calculate();

            Assert.True(placed.Succeeded, string.Join("\n", placed.Diagnostics));
            // The territory's marker sits at the origin facing +X, so its transform leaves a point
            // where it is.
            AssertNear(new Point3d(50000, 50000, 0), placed.Value[territory].Transform(new Point3d(50000, 50000, 0)));
            // The building's marker at (20000, 20000) faces +Y, a quarter turn from +X. The point
            // (30000, 20000) lies 10000 along +X from it. The turn moves that offset to 10000
            // along +Y, so the point lands at (20000, 30000).
            AssertNear(new Point3d(20000, 30000, 0), placed.Value[building].Transform(new Point3d(30000, 20000, 0)));
            // The floor's own marker faces +X, but the floor follows the building's turn. The
            // point (21000, 21000) lies (1000, 1000) from the building's marker and turns to
            // (-1000, 1000), which gives (19000, 21000). The floor's height of 3000 then sets Z.
            AssertNear(new Point3d(19000, 21000, 3000), placed.Value[floor].Transform(new Point3d(21000, 21000, 0)));
        }

        [Fact]
        public void A_root_without_matrices_keeps_no_matrix_when_the_matrix_choice_is_cancelled()
        {
            var territory = Contour<IBimTerritoryAreaContour>(0, 100000, c => c.Setup(t => t.Id).Returns("T1"));
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<ILocalCoordinateSystemContour>()).Returns(new ILocalCoordinateSystemContour[] { territory });
            net.Setup(n => n.GetNodes<IFloorMarker>()).Returns(new[] { Marker(territory) });
            var model = new AreaHierarchyBuilder(
                new INodeCreator[] { new TerritoryNodeCreator(), new ZoneNodeCreator(), new BuildingNodeCreator(), new FloorNodeCreator() },
                new IExplicitParentProvider[] { new FloorExplicitParentProvider() }, new ContourContainmentResolver(), new HierarchyContourMarkerResolver())
                .Build(net.Object, new List<OperationOutputEntry>());
            // no saved matrices, and the matrix dialog is cancelled (storage returns none)
            var storage = Mock.Of<IAreaHierarchyTransformationStorageService>(s => s.GetMatrices(It.IsAny<AreaHierarchyNode>()) == new AreaHierarchyInsertAreaMatrix[0]);
            var window = new HierarchySelectionViewModel(model, storage);

            // With no stored matrix to pick, the choice leaves none selected, and without a matrix
            // the window cannot accept.
            window.SelectMatrix();

            Assert.Null(window.SelectedTransformMatrix);
            Assert.False(window.CanAccept);
        }

        /// <summary>
        /// Points match when they are within 1e-6 of each other; the failure message prints both
        /// points' coordinates.
        /// </summary>
        private static void AssertNear(Point3d expected, Point3d actual) =>
            Assert.True(expected.DistanceTo(actual) < 1e-6, $"{actual.X}, {actual.Y}, {actual.Z} instead of {expected.X}, {expected.Y}, {expected.Z}");

        /// <summary>
        /// Each contour is the square from (from, from) to (to, to), with its corners listed in
        /// turn. It starts with a fresh, empty AreaObjects list that Holds adds to, and setup adds
        /// the Id or floor fields for the contour's kind.
        /// </summary>
        private static T Contour<T>(double from, double to, System.Action<Mock<T>> setup) where T : class, ILocalCoordinateSystemContour
        {
            var contour = new Mock<T>();
            contour.SetupGet(c => c.CurvePnts).Returns(new List<Point3d>
                { new Point3d(from, from, 0), new Point3d(to, from, 0), new Point3d(to, to, 0), new Point3d(from, to, 0) });
            contour.SetupGet(c => c.AreaObjects).Returns(new List<IAreaObject>());
            setup(contour);
            return contour.Object;
        }

        /// <summary>
        /// building is the building number the floor names and floor is its floor number. Where the
        /// square lies is set separately, which is how floor 2 can name one building and sit in
        /// another.
        /// </summary>
        private static IBuildingModelFloorContour Floor(double from, double to, int building, int floor) =>
            Contour<IBuildingModelFloorContour>(from, to, c =>
            {
                c.SetupGet(f => f.BuildingIndex).Returns(building);
                c.SetupGet(f => f.RoomFloor).Returns(floor);
            });

        /// <summary>
        /// This appends to the contour's list, so the contours given are added to any it already
        /// holds.
        /// </summary>
        private static void Holds(ILocalCoordinateSystemContour contour, params ILocalCoordinateSystemContour[] inside) => contour.AreaObjects.AddRange(inside);

        /// <summary>
        /// A marker at the origin facing +X, which means no turn.
        /// </summary>
        private static IFloorMarker Marker(ILocalCoordinateSystemContour contour) => Marker(contour, default, new Point3d(1, 0, 0));

        /// <summary>
        /// Every marker made here is the main marker of its contour; position is where it sits and
        /// rotation is the direction it faces.
        /// </summary>
        private static IFloorMarker Marker(ILocalCoordinateSystemContour contour, Point3d position, Point3d rotation) =>
            Mock.Of<IFloorMarker>(m => m.LocalCoordinateSystemContour == contour && m.IsMainFloorMarker && m.MarkerLabel == ""
                && m.AreaPosition == position && m.GetUgoRotation() == rotation);
    }
}
