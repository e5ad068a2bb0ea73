/*
 * Mocks a twin stand pipe with two stand pipes, the symbol manager, the object factory and the
 * handle-to-id lookup, then wires the real twin stand pipe service into the command and its
 * builder. The builder is checked against one and two selected objects. The command is then
 * invoked twice: first with the symbol found, then with its lookup failing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.CadCommand;
using Prisarix.Piping.Common.CadContexMenu.AddConnectionPoint;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The piping context-menu command "add a connection point" of a twin stand pipe: offered for one selected twin stand
    /// pipe, it has the twin stand pipe service draw a connection point element midway between the twin's two stand pipes
    /// and adds it to the twin's complex; without the element's symbol in the CAD program no point is made or added.
    /// </summary>
    public sealed class AddConnectionPointCommandTests
    {
        [Fact]
        public void A_connection_point_is_drawn_between_the_twins_stand_pipes_and_joins_the_twin()
        {
            var net = Mock.Of<IAcadNet>();
            var twin = new Mock<ITwinStandPipe>();
            twin.SetupGet(t => t.Net).Returns(net);
            twin.SetupGet(t => t.StandPipes).Returns(new List<ITbStandPipe>
            {
                Mock.Of<ITbStandPipe>(p => p.AreaPosition == new Point3d(1000, 500, 0)),
                Mock.Of<ITbStandPipe>(p => p.AreaPosition == new Point3d(1200, 700, 0)),
            });
            var selected = new List<IAcadObject> { twin.Object };
            var ugo = new Mock<IWoUgoManager>();
            var symbol = new WoUgoData();
            var symbolFound = ErrCode.Normal;
            // The lambda reads symbolFound at each call, so setting it to eFAIL later changes what
            // the second invoke sees.
            ugo.Setup(u => u.GetUgoData(TbTwinStandPipeConnPoint.UgoName, out symbol)).Returns(() => symbolFound);
            var objects = new Mock<IWoObjectFactory>();
            var drawn = Mock.Of<IAcadNode>(n => n.AcId == new GlobalId(new HandleId(41, 0), 1));
            // (1000,500,0) and (1200,700,0) average to (1100,600,0). The factory is set up only
            // for that point with angle 0, so a drawn node comes back only for the midway
            // position.
            objects.Setup(f => f.CreateObject(net, symbol, typeof(TbTwinStandPipeConnPoint), new Point3d(1100, 600, 0), 0.0, default))
                   .Returns(drawn);
            // The drawn node's handle 41 maps through the id factory to this ObjectId, which the
            // twin must receive.
            var point = new ObjectId(new IntPtr(41));
            var ids = Mock.Of<IWoFactory>(f => f.GetIdByHandle(new HandleId(41, 0)) == point);
            var service = new HtTwinStandPipeService(Mock.Of<IObjectCreatorNotifier>(), Mock.Of<Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>(),
                objects.Object, Mock.Of<Prisarix.Piping.Common.Ifaces.IWaterSystemService>(), ugo.Object, ids, Mock.Of<IAcadHighlightManager>(),
                Mock.Of<IScaledSelectionService>(), Mock.Of<IWoHLGraphIterator>(), Mock.Of<IAcadWoLinker>(), Mock.Of<Prisarix.Acad.Net.IAcadNetFactory>());
            var command = new AddConnectionPointCadCommand(Mock.Of<ICadOpenService>(o => o.GetSelectedAcadObjects() == selected), service);
            var builder = new AddConnectionPointCommandBuilder(command);

            Assert.Equal("ADD_CONNECTION_POINT", command.Name);
            Assert.True(builder.Support(new ReadOnlyCollection<IAcadObject>(selected)));
            // Selecting two objects is not supported, even when both are the same twin.
            Assert.False(builder.Support(new ReadOnlyCollection<IAcadObject>(new IAcadObject[] { twin.Object, twin.Object })));

            command.Invoke();
            twin.Verify(t => t.AddObjectToComplex(point), Times.Once);

            symbolFound = ErrCode.eFAIL;
            command.Invoke();
            // Any id matching exactly once counts the first invoke's call, so the failed symbol
            // lookup added nothing.
            twin.Verify(t => t.AddObjectToComplex(It.IsAny<ObjectId>()), Times.Once);
        }
    }
}
