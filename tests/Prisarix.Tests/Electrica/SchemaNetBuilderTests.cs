using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// A group's schema net (SchemaNetBuilder.BuildSchemaGroupNet, which the board's schema and the cable marking read):
    /// each cable leaving the group's root is a wire of the schema, and each consumer at a cable's end is collected once.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class SchemaNetBuilderTests
    {
        [Fact]
        public void A_group_with_two_cables_from_its_root_collects_each_wire_and_socket_once()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object;
            // no catalogue records: an object's record is its table's empty one
            Mock.Get(net).SetupGet(n => n.DatabaseObjects).Returns(Mock.Of<IModelDatabase>());
            var group = new ElFider(net, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>());
            EtConnNetItem Cable()
            {
                var socket = new ElSocket(net, new Mock<Prisarix.Platform.Platform.IContainer> { DefaultValue = DefaultValue.Mock }.Object);
                return new EtConnNetItem
                {
                    PropertyObject = new ElGroupCable(), Children = { new EtConnNetItem { ItemObject = socket, PropertyObject = socket } },
                };
            }
            group.FiderGroupNet = new ElGroupNet(group, Mock.Of<ICanalWireTracer>(), Mock.Of<IDatabaseProxyComponent>(), Mock.Of<ICaseMastersObserver>())
            {
                RootItem = new ElGroupNetItem { Children = { Cable(), Cable() } },
            };

            var emptySocket = DbElSocket.EmptyObjRef;
            new DbElSocket().SetEmptyObject(new DbElSocket());
            try
            {
                new SchemaNetBuilder(Mock.Of<IElGroupBuilder>()).BuildSchemaGroupNet(group);
            }
            finally
            {
                new DbElSocket().SetEmptyObject(emptySocket);
            }

            Assert.Equal(2, group.FiderSchemaNet.Wires.Count);
            Assert.Equal(2, group.FiderSchemaNet.ConsumerSocCount);
        }
    }
}
