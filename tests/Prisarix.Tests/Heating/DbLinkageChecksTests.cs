using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Platform;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project checks of catalogue links, the group "links to the catalogue": every pipe of a trace must
    /// have its catalogue pipe, and a radiator its catalogue radiator with a volume, the pipe of its stubs and, with a
    /// bypass, the pipe of the bypass; a radiator missing several is one error each and no success. The group
    /// "pipelines": each catalogue pipe laid on the plan, once however often laid, must have its loss and resistance tables.
    /// </summary>
    public sealed class DbLinkageChecksTests
    {
        private readonly Mock<IAcadNet> _net = new() { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        public DbLinkageChecksTests()
        {
            // the catalogue's empty records, which the catalogue sets when it loads: a link to none of its records
            new DbPipe().SetEmptyObject(new DbPipe());
            new DbRadiator().SetEmptyObject(new DbRadiator());
            _net.Setup(n => n.DatabaseObjects.GetDataObject(It.IsAny<System.Type>(), It.IsAny<int>())).Returns((IDataObject)null);
            Record(typeof(DbPipe), new DbPipe { DbId = 3 });
            Record(typeof(DbRadiator), new DbRadiator { DbId = 5, Volume = 1.2 });
            Record(typeof(DbRadiator), new DbRadiator { DbId = 6 });
        }

        [Fact]
        public void Traces_and_radiators_without_their_catalogue_records_are_errors_against_them()
        {
            var linked = Trace(3, 3);
            var unlinked = Trace(3, -1);
            var good = Radiator(5, pipe: 3);
            var noRecord = Radiator(-1, pipe: 3);
            var noVolumeNoPipe = Radiator(6, pipe: 0);
            var noBypassPipe = Radiator(5, pipe: 3, bypass: true);
            _net.SetupGet(n => n.Nodes).Returns(new INode[] { linked, unlinked, good, noRecord, noVolumeNoPipe, noBypassPipe });

            var group = new HtDbLinkageChecks(_net.Object);
            group.DoCheck();
            var checks = group.GetChildren<CaeBaseCheck>();
            var pipes = checks.OfType<PipeDbIdSetCheck>().Single();
            var radiators = checks.OfType<RadiatorDbIdSetCheck>().Single();

            Assert.Same(unlinked, Assert.Single(Assert.Single(pipes.ErrorList).ErrorObject));
            Assert.Equal((1, 1), (pipes.CountErrorObject, pipes.CountSuccObject));
            Assert.Equal(new IAcadObject[] { noRecord, noVolumeNoPipe, noVolumeNoPipe, noBypassPipe },
                         radiators.ErrorList.Select(e => e.ErrorObject.Single()));
            // four different faults, four different messages
            Assert.Equal(4, radiators.ErrorList.Select(e => e.ErrorMsg).Distinct().Count());
            Assert.Equal((4, 1), (radiators.CountErrorObject, radiators.CountSuccObject));
        }

        [Fact]
        public void A_laid_catalogue_pipe_without_its_loss_or_resistance_table_is_one_catalogue_error()
        {
            Record(typeof(DbPipe), new DbPipe { DbId = 4, PipePreassureLoss = new DbPipePreassureLoss() });
            Record(typeof(DbPipe), new DbPipe { DbId = 7, CoefficientOfLocalResistance = new DbCoefficientOfLocalResistance() });
            _net.SetupGet(n => n.Nodes).Returns(new INode[] { Trace(3, 4), Trace(3, 7), Trace(-1) });

            var group = new HtPipeDbChecks(_net.Object);
            group.DoCheck();
            var checks = group.GetChildren<CaeBaseCheck>();
            var losses = checks.OfType<PreassureLossTablesSetInPipeDbCheck>().Single();
            var resistances = checks.OfType<LocalResistanceTablesSetInPipeDbCheck>().Single();

            Assert.Equal(new[] { 3, 7 }, losses.ErrorList.Select(e => e.DataBaseErrorObjectId).OrderBy(id => id));
            Assert.Equal(new[] { 3, 4 }, resistances.ErrorList.Select(e => e.DataBaseErrorObjectId).OrderBy(id => id));
            Assert.All(losses.ErrorList, e => Assert.Equal(typeof(DbPipe), e.DataObjType));
            Assert.Equal((2, 1), (losses.CountErrorObject, losses.CountSuccObject));
        }

        private void Record(System.Type table, IDbObject row) =>
            _net.Setup(n => n.DatabaseObjects.GetDataObject(table, row.DbId)).Returns(Mock.Of<IDataObject>(o => o.Object == row));

        private TbTrace Trace(params int[] pipes)
        {
            var trace = new TbTrace(_net.Object, _container);
            foreach (int pipe in pipes)
            {
                trace.AddChild(new TbTraceThread(_net.Object) { DbId = pipe });
            }

            return trace;
        }

        private Radiator Radiator(int record, int pipe, bool bypass = false)
        {
            var radiator = new Radiator(_net.Object, _container) { DbId = record, PipeId = pipe };
            radiator.AddChild(new Bypass(_net.Object, null, null, null, null) { IsPresent = bypass });
            return radiator;
        }
    }
}
