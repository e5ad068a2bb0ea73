using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The board's single-line schema (the board menu's "schema" item: ReportGenerator.GenerateSchema makes
    /// SchemaD1Generator, which takes its services from the platform's container, and draws the model it generates): a
    /// group feeder's column names its consumers by their technological names (IConsumerNameGenerator), a load by the
    /// name of its technological equipment and a consumer without a name by its group's description, each once; the
    /// feeder's block is named by its filling.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class BoardSchemaConsumerNamesTests
    {
        [Fact]
        public void A_group_column_names_a_load_by_its_equipment_and_an_unnamed_consumer_by_the_group_description()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            // no catalogue records: an object's record is its table's empty one
            net.SetupGet(n => n.DatabaseObjects).Returns(Mock.Of<IModelDatabase>());
            var objects = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
            var pump = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>()) { NameTe = "Насос" };
            Mock.Get(objects.Object.Resolve<IGxlSetter>()).Setup(g => g.FindTeGroup(It.IsAny<int>())).Returns(pump);
            var engines = new[] { new ElEngine(net.Object, objects.Object), new ElEngine(net.Object, objects.Object) };
            var socket = new ElSocket(net.Object, objects.Object);

            var group = new ElFider(net.Object, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>()) { UserDescription = "Насосная" };
            // the feeder's calculation results and its switching device (a knife switch); it sits in a block
            // of breakers whose record gives a contact kind that the schema draws (Alc)
            group.AddChild(new ScsCableOut(net.Object));
            group.AddChild(new ElKnifeSwitch(net.Object));
            new ElBlock(net.Object).AddChild(group);
            // the feeder's schema net as the schema net builder leaves it: its consumers, none traced by a cable
            var schemaNet = new SchemaNet(new SchemaElement { ElementType = SchemaElementType.Automat }, true);
            foreach (ElConsumer consumer in engines.Cast<ElConsumer>().Append(socket))
                schemaNet.UntracedConsumerElements.Add(new SchemaElement
                {
                    ElementType = SchemaElementType.Consumer, ElementNode = new Prisarix.Et.EtConnNetItem { ItemObject = consumer },
                });
            var builder = new Mock<ISchemaNetBuilder>();
            builder.Setup(b => b.BuildSchemaGroupNet(group)).Callback(() => group.FiderSchemaNet = schemaNet);

            var structure = new ElShellBusStructure();
            structure.Fiders.Add(new ElShellBusFider(group));
            var board = new Mock<IShell> { DefaultValue = DefaultValue.Mock };
            board.SetupGet(b => b.Label).Returns("ЩР1");
            board.Setup(b => b.GetShellStructure()).Returns(new List<ElShellBusStructure> { structure });

            var emptyBlock = DbElBlock.EmptyObjRef;
            new DbElBlock().SetEmptyObject(new DbElBlock { ContactType = AutomatContactType.Alc });
            var emptyKnifeSwitch = DbElKnifeSwitch.EmptyObjRef;
            new DbElKnifeSwitch().SetEmptyObject(new DbElKnifeSwitch());
            var host = new (System.Type, object)[]
            {
                (typeof(ISchemaNetBuilder), builder.Object), (typeof(IElCableMarkerService), Mock.Of<IElCableMarkerService>()),
                (typeof(ICaeDocDataProvider), new Mock<ICaeDocDataProvider> { DefaultValue = DefaultValue.Mock }.Object),
                (typeof(ICaeApplication), new Mock<ICaeApplication> { DefaultValue = DefaultValue.Mock }.Object),
            };
            try
            {
                using (new PlatformJoin(new[] { typeof(ConsumerNameGenerator) }, host))
                {
                    var schema = new SchemaD1Generator().GenerateSchema(board.Object);

                    var column = schema.Columns.OfType<SchemaD1Column>()
                        .Single(c => c.TextWidgets.Any(w => w.WidgetName == "Consumer_Name" && w.WidgetValue != ""));
                    Assert.Equal("Насос; Насосная", column["Consumer_Name"].WidgetValue);
                    // the feeder's filling (ElFider.FiderFilling's R) is the schema's knife switch block
                    Assert.Equal("OUT_FIDER_BREAKER", column.FiderLevel.OldName);
                }
            }
            finally
            {
                new DbElBlock().SetEmptyObject(emptyBlock);
                new DbElKnifeSwitch().SetEmptyObject(emptyKnifeSwitch);
            }
        }
    }
}
