using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.Data;
using Prisarix.Piping.Common.CadContexMenu.CopyDbPipe;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Platform;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The piping context-menu command "copy the pipe parameters": offered for one selected pipe carrier (trace, stand
    /// pipe), it takes that object's pipes and, for each object the user then picks until he picks none, gives each pipe
    /// of the same system the catalogue pipe and insulation of the source's pipe; pipes of other systems keep theirs.
    /// </summary>
    public sealed class CopyPipeParametersTests
    {
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        [Fact]
        public void The_picked_objects_pipes_of_the_sources_systems_take_its_catalogue_pipe_and_insulation()
        {
            // the catalogue's empty records (a pipe reads its pipe and insulation records through them) and no records
            new DbPipe().SetEmptyObject(new DbPipe());
            new Insulation().SetEmptyObject(new Insulation());
            _net.Setup(n => n.DatabaseObjects.GetDataObject(It.IsAny<System.Type>(), It.IsAny<int>())).Returns((IDataObject)null);
            var source = Trace(Thread(system: 1, pipe: 3, insulation: 7, thickness: 9), Thread(system: 2, pipe: 4));
            var feed = Thread(system: 1, pipe: 10);
            var other = Thread(system: 5, pipe: 11, insulation: 8, thickness: 13);
            // the picked object (its view is redrawn on the plan)
            var destination = new Mock<IAcadObject>();
            destination.Setup(d => d.GetChildrenRecursively<ITbTraceThread>()).Returns(new List<ITbTraceThread> { feed, other });
            var view = destination.As<IObjectView>();
            var destinationId = new GlobalId(default, 21);
            IAcadObject opened = destination.Object;
            _net.Setup(n => n.TryOpenObjectAs(destinationId, out opened)).Returns(true);
            var picks = new Queue<GlobalId>(new[] { destinationId, GlobalId.Null });
            var selection = new Mock<IScaledSelectionService>();
            selection.Setup(s => s.SelectWo(It.IsAny<string>())).Returns(() => picks.Dequeue());
            var extractors = new ITubeThreadsExtractor[] { new TubeThreadsExtractor() };
            var service = new CopyDbPipeParametersService(new TubeThreadsProvider(extractors), selection.Object,
                                                          Mock.Of<IAcadNetFactory>(f => f.NewNet() == _net.Object));
            var open = new Mock<ICadOpenService>();
            open.Setup(o => o.GetSelectedAcadObjects()).Returns(new IAcadObject[] { source });
            var command = new CopyDbPipeCadCommand(open.Object, service);
            var builder = new CopyDbPipeCadCommandBuilder(command, extractors);

            Assert.True(builder.Support(Selection(source)));
            Assert.False(builder.Support(Selection(source, source)));
            Assert.False(builder.Support(Selection(Mock.Of<IAcadNode>())));
            Assert.Same(command, builder.GetContextMenuCommands(Selection(source)).Single().Command);

            command.Invoke();

            Assert.Equal((3, 7, 9.0), (feed.DbId, feed.InsulationId, feed.InsulationThickness));
            Assert.Equal((11, 8, 13.0), (other.DbId, other.InsulationId, other.InsulationThickness));
            view.Verify(v => v.UpdateView(false), Times.Once);
            Assert.Empty(picks);
        }

        private TbTrace Trace(params TbTraceThread[] threads)
        {
            var trace = new TbTrace(_net.Object, _container);
            foreach (var thread in threads)
            {
                trace.AddChild(thread);
            }

            return trace;
        }

        private TbTraceThread Thread(int system, int pipe, int insulation = 0, double thickness = 0) =>
            new(_net.Object) { SystemId = system, DbId = pipe, InsulationId = insulation, InsulationThickness = thickness };

        private static ReadOnlyCollection<IAcadObject> Selection(params IAcadObject[] objects) => new(objects);
    }
}
