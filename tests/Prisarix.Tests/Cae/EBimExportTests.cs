/*
 * Runs the EBim export in memory and checks the model after a serialize-and-deserialize round
 * trip, then makes two checks on the profile factories. Element wires a mocked drawing object that
 * the net opens by its id, and gives the element a 600 by 400 by 2000 box. Profiles are compared
 * with a plain factory's own output, so those tests depend only on profile equality, not on the
 * numbers.
 */
using System.Linq;
using System.Threading;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Serializers;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools;
using Prisarix.EBimTools.ProfileFactories;
using Prisarix.EBimTools.ProfileFactories.CachedFactories;
using Prisarix.EBimTools.ShapeFactories;
using Prisarix.EBimTools.ShapeFactories.CachedFactories;
using Prisarix.Data;
using Prisarix.Utils.Point3d;
using Prisarix.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The EBim export of a building model object (the object factory the export runs over the model, with the element
    /// factory and its box shape factory), serialized and read back: the element keeps its position and its box, and
    /// its family is named by its type and title with a code of its graphics, so elements of equal graphics share it.
    /// </summary>
    public class EBimExportTests
    {
        [Fact]
        public void AnElementWithABoxIsSerializedAndReadBackWithItsFamilyPositionAndBox()
        {
            var builder = new EBimModelBuilder();
            // Every object gets the same single property, so the property can be read back on
            // either element.
            var properties = Mock.Of<IEBimPropertyGenerator>(p => p.CreateEBimProperties(It.IsAny<object>()) ==
                new[] { new PropertyInfo("Марка", true, "ЩР") });
            var factory = new EBimObjectsFactory(new IEBimElementFactoryBase[]
            {
                new EBimElementFactory(properties, Mock.Of<IEBimConnectorFactory>(),
                    new IEBimShapeCachedFactory[] { new EBimBoxCachedFactory(new EBimBoxFactory()) },
                    Mock.Of<IUgoTypes>(u => u.TryGetTypeId(It.IsAny<System.Type>()) == -1), Mock.Of<IModelObjectColorProvider>()),
            });
            var net = new Mock<IAcadNet>();
            // Two elements with the same title and box, 3000 apart on X, so they are expected to
            // share one family.
            factory.Create(Element(net, 1, "Щит 1", 0), net.Object, builder);
            factory.Create(Element(net, 2, "Щит 1", 3000), net.Object, builder);
            var serializer = new ModelSerializer(new ProfileSerializer(), new GraphicSerializer(), new ModelFormatter(), new ModelVersionUpdater());

            var back = serializer.Deserialize(serializer.Serialize(builder.CreateModel("project")), CancellationToken.None,
                Mock.Of<IDeserializeResultMessageHandler>());

            Assert.Empty(builder.Errors);
            Assert.Equal(2, back!.Elements.Count);
            // Only the start of the family name is fixed; the graphics code after it is not
            // asserted, only that both elements get the same one.
            Assert.StartsWith("Unknown_Щит 1_", back.Elements[0].FamilyName);
            Assert.Equal(back.Elements[0].FamilyName, back.Elements[1].FamilyName);
            Assert.Equal("ЩР", back.Elements[1].Properties.Single(p => p.Name == "Марка").Value);
            // Centres given in millimetres come back in metres, so 3000 becomes 3.0.
            Assert.Equal(new[] { Coordinate.FromM(0.0), Coordinate.FromM(3.0) }, back.Elements.Select(e => e.Position.X));
            var box = Assert.IsType<EBimBox>(back.GraphicObjects[back.Elements[0].GraphicIndices.Single()]);
            // The box's length is the first size of the view part, 600 mm.
            Assert.Equal(Distance.FromMm(600), box.Length);
        }

        [Fact]
        public void ABoxProfileAskedAgainAtAnotherAngleIsTurnedByThatAngle()
        {
            var factory = new EBimBoxProfileCachedFactory(new EBimBoxProfileFactory());
            var item = new BoxSectionItem(200, 100, 0, 0);
            var color = new Color(0, 0, 0, 0);
            // Fills the cache at 0 degrees first, so the 90 degree call below is a second request
            // for the same item.
            factory.Create(item, Angle.Zero, color);

            var turned = factory.Create(item, Angle.FromDegrees(90), color);

            // The uncached factory is the reference, so a cache that handed back the 0 degree
            // profile unturned would fail here.
            Assert.Equal(new EBimBoxProfileFactory().Create(item, Angle.FromDegrees(90), color), turned);
        }

        [Fact]
        public void APolyLineProfileIsTurnedByItsAngleAsABoxProfileOfTheSameOutlineIs()
        {
            var polyLine = new PolyLineSectionItem();
            // The same 200 by 100 rectangle, centred on the origin, that BoxSectionItem(200, 100,
            // 0, 0) describes.
            polyLine.Points.AddRange(new[] { new Point3d(100, 50, 0), new Point3d(100, -50, 0), new Point3d(-100, -50, 0), new Point3d(-100, 50, 0) });
            var color = new Color(0, 0, 0, 0);

            var profile = new EBimPolyLineProfileFactory().Create(polyLine, Angle.FromDegrees(90), color);

            Assert.Equal(new EBimBoxProfileFactory().Create(new BoxSectionItem(200, 100, 0, 0), Angle.FromDegrees(90), color).PolyLine, profile.PolyLine);
        }

        private static ElementModel Element(Mock<IAcadNet> net, uint handle, string title, double x)
        {
            var owner = new Mock<IAcadObject>();
            // The id is built from the handle, so each element's owner is opened by an id of its
            // own.
            owner.SetupGet(o => o.AcId).Returns(new GlobalId(new HandleId(handle, 0), 1));
            owner.SetupGet(o => o.TitleName).Returns(title);
            // Adds IRefToDb to the mocked owner so it also passes as that interface.
            owner.As<IRefToDb>();
            net.Setup(n => n.OpenObject(owner.Object.AcId)).Returns(owner.Object);
            // Center is the position the export writes for the element.
            var element = new ElementModel(owner.Object, null!) { Center = new Point3d(x, 0, 0) };
            element.ViewParts.Add(new BoxViewPart(Point3d.Zero, 600, 400, 2000));
            return element;
        }
    }
}
