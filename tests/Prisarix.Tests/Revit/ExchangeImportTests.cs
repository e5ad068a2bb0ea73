/*
 * Covers the exchange import from end to end, plus the graphic factories it relies on. The first
 * test serializes a model whose one element holds a red box and writes a one-row category table
 * where the import reads it. It then deserializes the text, runs the import service into a new
 * project and checks the single placed instance, its category and its saved family file. The next
 * two build a sphere and a turned custom mesh directly with their factories inside a family
 * transaction and check the solid's bounding box. The last drives the point-based family factory
 * over mocks whose shape builder throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Moq;
using Prisarix.Dropship.Resources;
using Prisarix.DropshipAddin;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Serializers;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.RbimExchange.Import;
using Prisarix.RbimExchange.Import.CategoriesTools;
using Prisarix.RbimExchange.Import.FamilyFactory;
using Prisarix.RbimExchange.Import.GraphicFactory;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.Exceptions;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.General;
using Prisarix.ValueObjects.Common;
using Xunit;
using Color = Prisarix.EBimSerializer.Serialize.Color;
using Connector = Prisarix.EBimSerializer.Serialize.Connector;
using Element = Prisarix.EBimSerializer.Serialize.Element;
using Mesh = Prisarix.EBimSerializer.Serialize.Mesh;

namespace Prisarix.Tests.Revit
{
    /// <summary>
    /// The dropship add-in's import of an exchange model (as the CAD side writes it) into a project document of the
    /// Revit API stand-in: the model is read from its text as the import command reads its file, and the import
    /// service that the command's factory makes builds a family for the element and places it.
    /// </summary>
    public sealed class ExchangeImportTests
    {
        [Fact]
        public void An_element_of_the_exchange_file_becomes_a_placed_family_instance_of_the_category_the_table_gives()
        {
            var graphics = new GraphicObjects();
            // A box of 1000 × 500 × 300 mm at the graphic's own origin, unrotated. The value Add
            // returns is what the element refers to through GraphicIndices.
            var box = graphics.Add(new EBimBox(Distance.FromMm(1000), Distance.FromMm(500), Distance.FromMm(300),
                Position3D.Zero, new RotationAngles(Angle.Zero, Angle.Zero, Angle.Zero), new Color(200, 10, 10, 0)));
            // The element sits 2 m along X with identity axes. Cabinet is the text the category
            // table below maps.
            var element = new Element("Cabinet", new Position3D(Coordinate.FromMm(2000), Coordinate.FromMm(0), Coordinate.FromMm(0)),
                new[] { new PropertyInfo("Mark", true, "C-1") }, new Transformation(Vector3D.XAxis, Vector3D.YAxis, Vector3D.ZAxis),
                "Cabinet", new EBimGlobalId(1, 2, 3)) { GraphicIndices = new[] { box } };
            var serializer = new ModelSerializer(new ProfileSerializer(), new GraphicSerializer(), new ModelFormatter(), new ModelVersionUpdater());
            // Serialize returns the model as a string held in memory, and that string is what
            // Deserialize reads below.
            string file = serializer.Serialize(new Model(graphics, new[] { element }, new ProfileObjects(), new Connector[0], "model-1"));

            // Revit creates the add-in's application first, which gives the shared information its Revit version
            new DropshipApplication();
            var information = ApplicationInformation.Instance;
            // A fresh folder per run for family files. The import saves each family there as an
            // .rfa named after the family, which the last assertion checks.
            string families = Path.Combine(Path.GetTempPath(), "prisarix-families-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(families);
            // CreateDirectory does nothing if the tables folder already exists.
            Directory.CreateDirectory(information.XmlTablesDirectory);
            // The single row maps Cabinet to ElectricalEquipment, which is why the placed instance
            // must carry the OST_ElectricalEquipment category.
            File.WriteAllText(Path.Combine(information.XmlTablesDirectory, "Categories.xml"),
                "<Table><TableRow><Argument>Cabinet</Argument><Value>ElectricalEquipment</Value></TableRow></Table>");
            var revit = new Autodesk.Revit.ApplicationServices.Application();
            var document = revit.NewProjectDocument(UnitSystem.Metric);
            try
            {
                // Deserialization reports its messages through a handler built on the Revit
                // application wrapper and the shared bug sender service.
                var model = serializer.Deserialize(file, CancellationToken.None,
                    new DeserializeResultMessageHandler(new RevitApplication(revit), RevitServices.Instance.GetService<IBugSender>()));
                // The service from the factory builds the family into the families folder and
                // places an instance in the project, which the assertions below check.
                new ImportServiceFactory(information).Create().Execute(model, new RevitDocument(document), new ProgressWindowViewModel(), CancellationToken.None, families);

                // Assert.Single fails if the import placed no instance or more than one.
                var placed = Assert.Single(new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>());
                Assert.Equal((int)BuiltInCategory.OST_ElectricalEquipment, placed.Category.Id.IntegerValue);
                Assert.True(File.Exists(Path.Combine(families, placed.Symbol.Family.Name + ".rfa")));
            }
            finally
            {
                // The families folder and the written category table are removed; the shared
                // tables folder itself stays.
                Directory.Delete(families, true);
                File.Delete(Path.Combine(information.XmlTablesDirectory, "Categories.xml"));
            }
        }

        [Fact]
        public void The_sphere_of_an_element_is_a_whole_sphere_in_its_family()
        {
            // the family's shape as the point-based family factory has the sphere factory make it (the stand-in's
            // loaded family keeps no geometry, so the shape is read from the factory)
            var family = new RevitDocument(new Autodesk.Revit.ApplicationServices.Application().NewFamilyDocument("Ball.rft"));
            // The factory runs inside a started transaction on the family document, which is
            // committed after the checks.
            using (var transaction = family.CreateTransaction("Ball"))
            {
                transaction.Start();
                var shape = new SphereGraphicFactory().Create(new EBimSphere(Distance.FromMm(500), Position3D.Zero, new Color(10, 200, 10, 0)), family, "Ball_0");

                var box = ((ISolid)Assert.Single(shape)).GetBoundingBox();
                // A precision of 0 rounds both values to whole millimetres, so 999.6 passes and
                // 999.4 fails. A 1000 mm extent from the 500 mm given to the sphere shows that
                // value acting as a radius.
                Assert.Equal(1000, box.XSize.GetValueInMm().Value, 0);
                Assert.Equal(1000, box.YSize.GetValueInMm().Value, 0);
                transaction.Commit();
            }
        }

        [Fact]
        public void A_custom_shape_turned_about_its_own_centre_stays_at_that_centre()
        {
            // a closed tetrahedron about the graphic's local origin, its centre 1 m along X, turned a quarter about Z
            var mm = new Func<double, double, double, Position3D>((x, y, z) => new Position3D(Coordinate.FromMm(x), Coordinate.FromMm(y), Coordinate.FromMm(z)));
            // Four vertices: the origin and 100 mm along each axis. The indices read as four
            // triangles, each prefixed by its count 3: (0,2,1), (0,1,3), (0,3,2) and (1,2,3).
            var mesh = new Mesh(new[] { mm(0, 0, 0), mm(100, 0, 0), mm(0, 100, 0), mm(0, 0, 100) },
                new[] { 3, 0, 2, 1, 3, 0, 1, 3, 3, 0, 3, 2, 3, 1, 2, 3 });
            var graphic = new EBimCustomGraphic(new[] { new ShellEntity(mesh, new Color(10, 10, 200, 0)) }, mm(1000, 0, 0),
                new RotationAngles(Angle.FromDegrees(90), Angle.Zero, Angle.Zero));
            var family = new RevitDocument(new Autodesk.Revit.ApplicationServices.Application().NewFamilyDocument("Box.rft"));
            using (var transaction = family.CreateTransaction("Box"))
            {
                transaction.Start();
                var shape = new CustomGraphicFactory().Create(graphic, family, "Box_0");

                var box = ((ISolid)Assert.Single(shape)).GetBoundingBox();
                // A quarter turn about Z sends (x, y) to (−y, x), so the mesh's Y span of 0..100
                // becomes X −100..0. Moved to the origin at 1000 mm, that gives 900..1000.
                Assert.Equal(900, box.Min.X.GetValueInMm().Value, 0);
                Assert.Equal(1000, box.Max.X.GetValueInMm().Value, 0);
                transaction.Commit();
            }
        }

        [Fact]
        public void A_family_whose_shape_the_host_refuses_is_not_made_and_its_document_is_closed()
        {
            // the host refuses to build the tetrahedron's shape (its builder raises the platform's invalid operation)
            var mm = new Func<double, double, double, Position3D>((x, y, z) => new Position3D(Coordinate.FromMm(x), Coordinate.FromMm(y), Coordinate.FromMm(z)));
            var mesh = new Mesh(new[] { mm(0, 0, 0), mm(100, 0, 0), mm(0, 100, 0), mm(0, 0, 100) },
                new[] { 3, 0, 2, 1, 3, 0, 1, 3, 3, 0, 3, 2, 3, 1, 2, 3 });
            var graphic = new EBimCustomGraphic(new[] { new ShellEntity(mesh, new Color(10, 10, 200, 0)) }, Position3D.Zero,
                new RotationAngles(Angle.Zero, Angle.Zero, Angle.Zero));
            var element = new Element("Cabinet", Position3D.Zero, new PropertyInfo[0],
                new Transformation(Vector3D.XAxis, Vector3D.YAxis, Vector3D.ZAxis), "Cabinet", new EBimGlobalId(1, 2, 3));
            // With DefaultValue.Mock every unset interface member returns a mock. The factory can
            // therefore reach GeometryFactory and its shape builder, and Mock.Get can set them up,
            // without further wiring.
            var family = new Mock<IRevitDocument> { DefaultValue = DefaultValue.Mock };
            // The real transform factory is used, so transforms the family factory makes are
            // actual values rather than empty mocks.
            Mock.Get(family.Object.GeometryFactory).Setup(g => g.TransformFactory)
                .Returns(new Prisarix.RPlatform.Realization.Geometry.TransformFactory());
            // Build throws the platform's invalid operation exception, which TryCreateFamily must
            // turn into a false result rather than let escape.
            Mock.Get(family.Object.GeometryFactory.TessellatedShapeBuilder).Setup(b => b.Build())
                .Throws(new PrisarixInvalidOperationException("The faces do not close a solid."));
            var project = new Mock<IRevitDocument> { DefaultValue = DefaultValue.Mock };
            // The project's application hands out this mocked family document for any template
            // name, so Close is verified on the document the factory worked with.
            Mock.Get(project.Object.Application).Setup(a => a.NewFamilyDocument(It.IsAny<string>())).Returns(family.Object);
            // Family templates are looked up in the temp folder, and the category table below is
            // empty, so no category mapping applies to Cabinet.
            var information = Mock.Of<IApplicationInformation>(i => i.FamilyTemplatesDirectory == Path.GetTempPath());
            var categories = new CategoriesProvider(Mock.Of<ICategorySerializer>(c => c.Deserialize() == new System.Collections.Generic.Dictionary<string, string>()));

            Assert.False(new PointBasedFamilyFactory(information, categories)
                .TryCreateFamily(project.Object, new[] { graphic }, element, "Cabinet", Path.GetTempPath(), out var made));

            Assert.Null(made);
            // The family document is closed without saving, exactly once, after the build fails.
            family.Verify(d => d.Close(false), Times.Once);
        }
    }
}
