/*
 * Builds IFC4 files from mocked building models with the IFC object factory and generator, then
 * opens the written file with Xbim's IfcStore and checks what it holds. Generate wires the pieces
 * together. Its progress shower runs the work at once on the calling thread, so the file is
 * complete when GenerateIfcToFile returns, and a resolver supplied by the test decides which
 * product type an object becomes. Floor gives every floor the same building description, "Block
 * A", which is where the building's name is expected to come from. Each test writes to its own
 * temporary path, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.IfcTools;
using Prisarix.Studio.Forms;
using Prisarix.Utils.Point3d;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The IFC export of a building model (the generator the "export to IFC" command runs, with the IFC object factory
    /// the program registers), written to an .ifc file and read back: the building takes the name the floors' building
    /// description gives it, each floor becomes a storey at its absolute height, named by its description or, without
    /// one, by its own text; an element of the building becomes a product (a building element proxy where no type is
    /// mapped) named by its drawing object, with its box as its shape, placed at its centre.
    /// </summary>
    public class IfcExportTests : IDisposable
    {
        /// <summary>
        /// A unique file name per test instance, so no test reads a file another one wrote.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"ifc-{Guid.NewGuid():N}.ifc");

        [Fact]
        public void ABuildingOfTwoFloorsIsWrittenAsABuildingWithTwoStoreysAtTheirHeights()
        {
            var building = new Mock<IBuildingModelBuilding>();
            building.SetupGet(b => b.Text).Returns("Building 1");
            // No objects, so only the spatial structure is written.
            building.SetupGet(b => b.AllObjects).Returns(new List<IBuildingModelObject>());
            // The first floor has a description and the second an empty one, so both ways of
            // naming a storey are covered; the heights are 0 and 3300.
            building.SetupGet(b => b.Floors).Returns(new[] { Floor("Floor 1", "Level +0.000", 0), Floor("Floor 2", "", 3300) });

            // A default resolver mock is enough, since there are no objects to resolve.
            var result = Generate(building.Object, Mock.Of<IAcadNet>(), Mock.Of<IIfcProductDescriptionResolver>());

            Assert.Empty(result.CriticalErrors);
            using var store = IfcStore.Open(_path);
            // "Block A" comes from the floors' contours, not from the building's own Text
            // "Building 1".
            Assert.Equal("Block A", store.Instances.OfType<IIfcBuilding>().Single().Name.ToString());
            // Sorted by elevation, so the assertion does not depend on the order in which the
            // storeys appear in the file.
            var storeys = store.Instances.OfType<IIfcBuildingStorey>().OrderBy(s => (double)s.Elevation.Value.Value).ToList();
            // The empty description falls back to the floor's Text, "Floor 2".
            Assert.Equal(new[] { "Level +0.000", "Floor 2" }, storeys.Select(s => s.Name.ToString()));
            Assert.Equal(new[] { 0.0, 3300.0 }, storeys.Select(s => (double)s.Elevation.Value.Value));
        }

        [Fact]
        public void AnElementOfTheBuildingIsWrittenAsAProductNamedByItsObjectWithItsBoxAtItsPlace()
        {
            var net = new Mock<IAcadNet>();
            var owner = new Mock<IAcadObject>();
            owner.SetupGet(o => o.AcId).Returns(new GlobalId(new HandleId(1, 0), 1));
            owner.SetupGet(o => o.TitleName).Returns("Щит 1");
            // The net opens the owner by its id; the product's expected name, Щит 1, is the
            // owner's TitleName.
            net.Setup(n => n.OpenObject(owner.Object.AcId)).Returns(owner.Object);
            // The centre at 3000, 1000 is what the placement's X and Y are expected to hold,
            // unchanged.
            var element = new ElementModel(owner.Object, null!) { Center = new Point3d(3000, 1000, 0) };
            element.ViewParts.Add(new BoxViewPart(Point3d.Zero, 600, 400, 2000));
            var building = new Mock<IBuildingModelBuilding>();
            building.SetupGet(b => b.Text).Returns("Building 1");
            building.SetupGet(b => b.AllObjects).Returns(new List<IBuildingModelObject> { element });
            building.SetupGet(b => b.Floors).Returns(new[] { Floor("Floor 1", "", 0) });
            // the program's default binding of an object of no mapped type: a building element proxy
            var resolver = Mock.Of<IIfcProductDescriptionResolver>(r => r.Resolve(It.IsAny<Type>()) ==
                Prisarix.IfcTools.TypesConfiguration.IfcDefaultDescriptions.BuildingElementProxy(IfcSupportVersions.Ifc4));

            var result = Generate(building.Object, net.Object, resolver);

            Assert.Empty(result.CriticalErrors);
            using var store = IfcStore.Open(_path);
            var proxy = Assert.Single(store.Instances.OfType<IIfcBuildingElementProxy>());
            Assert.Equal("Щит 1", proxy.Name.ToString());
            // A single representation with at least one item, which is the element's box written
            // as its shape.
            Assert.NotEmpty(Assert.Single(proxy.Representation.Representations).Items);
            var placement = (IIfcAxis2Placement3D)((IIfcLocalPlacement)proxy.ObjectPlacement).RelativePlacement;
            // Only X and Y are checked.
            Assert.Equal(new[] { 3000.0, 1000.0 }, placement.Location.Coordinates.Take(2).Select(c => (double)c.Value));
        }

        private IfcGenerateResult Generate(IBuildingModelBuilding building, IAcadNet net, IIfcProductDescriptionResolver resolver)
        {
            var factory = new IfcObjectFactory(resolver, Mock.Of<IModelObjectColorProvider>(),
                new IfcPropertiesGenerator(Mock.Of<Prisarix.Acad.ObjectsStuff.PropertiesGenerator.IAcadObjectStringPropertiesGenerator>(), Mock.Of<Prisarix.CAE.Project.IObjectIdentificationPropertiesGenerator>()), Mock.Of<Prisarix.Studio.Utils.IApplicationInformation>());
            var shower = new Mock<IProgressShower>();
            // Runs the work immediately with a mocked progress state and reports success.
            shower.Setup(s => s.Start(It.IsAny<Action<IProgressState>>()))
                .Callback<Action<IProgressState>>(work => work(Mock.Of<IProgressState>())).Returns(true);
            var showers = Mock.Of<IProgressShowerFactory>(f => f.CreateSynchronousInstance(It.IsAny<ProgressBarOptions>()) == shower.Object);
            // PropertiesObject is a plain object with no members of its own.
            var project = new IfcProjectInfo { ProjectName = "Project", IfcVersion = IfcSupportVersions.Ifc4, PropertiesObject = new object() };
            return new BuildingModelIfcGenerator(factory, showers).GenerateIfcToFile(building, net, project, _path);
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent, so a test that failed before writing
        /// still disposes without error.
        /// </summary>
        public void Dispose() => File.Delete(_path);

        private static IBuildingModelFloorWrapper Floor(string text, string description, double height)
        {
            var contour = new Mock<IBuildingModelFloorContour>();
            contour.SetupGet(c => c.FloorAbsolutHeight).Returns(height);
            contour.SetupGet(c => c.FloorDescription).Returns(description);
            contour.SetupGet(c => c.BuildingDescription).Returns("Block A");
            var floor = new Mock<IBuildingModelFloorWrapper>();
            floor.SetupGet(f => f.Text).Returns(text);
            floor.SetupGet(f => f.FloorContour).Returns(contour.Object);
            // Every floor's marker has the same area position.
            floor.SetupGet(f => f.Marker).Returns(Mock.Of<IFloorMarker>(m => m.AreaPosition == new Point3d(10, 5, 0)));
            return floor.Object;
        }
    }
}
