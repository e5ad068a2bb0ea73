using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.Common.Nets;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The building model service's first step of every building model job (IFC and EBim export, the model wizard):
    /// the floors of the drawing, found through their alignment markers, grouped into buildings by the floor contours'
    /// building index; a secondary marker borrows the main marker of the same label on its own paper only, and a
    /// model object joins the floor its contour lies in.
    /// </summary>
    public class BuildingModelServiceTests
    {
        [Fact]
        public void FloorsAreGroupedByBuildingAndASecondaryMarkerTakesTheMainMarkerOfItsLabelOnItsPaper()
        {
            var first = Floor(1, 1);
            var second = Floor(1, 2);
            var other = Floor(2, 1);
            var main = Marker(first, true, "М1", 1);
            var markers = new[] { main, Marker(second, false, "М1", 1), Marker(other, false, "М1", 2) };
            var device = new Mock<IAcadObject>();
            device.As<IAreaObject>().SetupGet(a => a.AreaContours).Returns(new List<IAreaContour> { second });
            device.As<IBuildingModelObjectProvider>();
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<IFloorMarker>()).Returns(markers);
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { device.As<INode>().Object });

            var buildings = Service().CreateBuildings(net.Object);

            Assert.Equal(new[] { 1, 2 }, buildings.Select(b => b.BuildingIndex).OrderBy(i => i));
            var floors = buildings.Single(b => b.BuildingIndex == 1).Floors.ToDictionary(f => f.FloorContour);
            Assert.Equal(2, floors.Count);
            Assert.Same(main, floors[first].Marker);
            Assert.Same(main, floors[second].Marker);
            Assert.Null(buildings.Single(b => b.BuildingIndex == 2).Floors.Single().Marker);
            Assert.Same(device.Object, Assert.Single(floors[second].ModelObjects));
        }

        // The service's many CAD and UI services are mocks: this step uses only the net.
        private static BuildingModelService Service()
        {
            var constructor = typeof(BuildingModelService).GetConstructors().Single();
            return (BuildingModelService)constructor.Invoke(constructor.GetParameters().Select(p => Stand_in(p.ParameterType)).ToArray());
        }

        private static object Stand_in(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>))
            {
                return Array.CreateInstance(type.GetGenericArguments()[0], 0);
            }

            if (type == typeof(ObjectModelTreeBuilder))
            {
                return new ObjectModelTreeBuilder(new IObjectModelTreeContributor[0]);
            }

            return ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(type))).Object;
        }

        private static IBuildingModelFloorContour Floor(int building, int floor)
        {
            var contour = new Mock<IBuildingModelFloorContour>();
            contour.SetupGet(c => c.BuildingIndex).Returns(building);
            contour.SetupGet(c => c.RoomFloor).Returns(floor);
            contour.SetupGet(c => c.AcId).Returns(new GlobalId(new HandleId((uint)(building * 10 + floor), 0), 1));
            return contour.Object;
        }

        private static IFloorMarker Marker(IBuildingModelFloorContour floor, bool main, string label, int paper)
        {
            var marker = new Mock<IFloorMarker>();
            marker.As<IAreaObject>().SetupGet(m => m.AreaContours).Returns(new List<IAreaContour> { floor });
            marker.SetupGet(m => m.IsMainFloorMarker).Returns(main);
            marker.SetupGet(m => m.MarkerLabel).Returns(label);
            marker.SetupGet(m => m.AcId).Returns(new GlobalId(new HandleId(100, 0), paper));
            return marker.Object;
        }
    }
}
