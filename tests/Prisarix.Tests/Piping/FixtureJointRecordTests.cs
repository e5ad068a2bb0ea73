using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.JointTools;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The kit records of the piping and heating catalogues, stored as their kit structure (the record's XML field, which
    /// the data layer writes and reads): the fixture joint of the joint configuration (the fixture match service makes one
    /// for each fixture set between pipes, and the fixture and stand pipe fixture models read its fixture back) keeps its
    /// catalogue fixture as a typed reference (table and id) beside the branches' pipes, so that the configuration finds
    /// the stored record again for the same fixture and pipes (its match compares the fixture's category) instead of
    /// making another; the fitting joints, the pipe loss and resistance tables and the heating device nodes keep their rows.
    /// </summary>
    public sealed class FixtureJointRecordTests
    {
        public FixtureJointRecordTests()
        {
            // the item types the kit serializer knows, as the Studio's plug-in start reflects them
            var reflector = new Reflector();
            ItemReflectorBuilder.Build(reflector);
            reflector.StartReflection();
            reflector.Reflect(typeof(DbFixtureJoint).Assembly);
            reflector.EndReflection();
        }

        [Fact]
        public void A_stored_fixture_joint_reads_back_with_its_fixture_and_its_branches_pipes()
        {
            var valve = new DbValve { DbId = 11, ShortName = "V-11" };
            var pipe = new DbPipe { DbId = 3, Diameter = 20 };
            var source = Catalogue((typeof(DbValve), "Valve", valve), (typeof(DbPipe), "Pipe", pipe));
            var joint = new DbFixtureJoint { DbName = "V-11 20", JointType = PipeFixtureType.Valve, Fixture = valve, DataSource = source };
            joint.Branches.DbPipeBranches[0].UtilityObject = pipe;
            joint.Branches.DbPipeBranches[1].UtilityObject = pipe;
            joint.Branches.DbPipeBranches[1].GeomShift = 40;

            string stored = joint.Structure;
            var read = new DbFixtureJoint { DataSource = source, Structure = stored };

            Assert.Same(valve, read.Fixture);
            Assert.Equal(11, read.GetJointElementDbId());
            Assert.Equal(new IDbPipe[] { pipe, pipe }, read.Branches.Pipes);
            Assert.Equal(40, read.Branches.DbPipeBranches[1].GeomShift);
            Assert.Empty(read.LoadFieldErrors ?? new List<DbKitFieldError>());
        }

        [Fact]
        public void The_joint_configuration_finds_its_stored_fixture_joint_again_for_the_same_fixture_and_pipes()
        {
            var pipe = new DbPipe { DbId = 3, Diameter = 20, ShortName = "PP 20" };
            var valve = new DbValve { DbId = 11, ShortName = "V-11", Diameter = 20, Category = "Valves" };
            var source = Catalogue((typeof(DbValve), "Valve", valve), (typeof(DbPipe), "Pipe", pipe));
            // the joint table: a new record is stored by its fields and read back from them, as the data layer does
            var table = new List<DbFixtureJoint>();
            var typed = new Mock<IDataTypedSource>();
            typed.SetupGet(t => t.DataObjects).Returns(() => Rows(table));
            typed.Setup(t => t.AddNewDataObject()).Returns(() =>
            {
                var row = new Mock<IDataObject>();
                row.SetupGet(r => r.Object).Returns(new DbFixtureJoint { DataSource = source });
                row.Setup(r => r.SaveObject(It.IsAny<object>())).Callback<object>(o => table.Add(ReadBack((DbFixtureJoint)o, source)));
                return row.Object;
            });
            var proxy = Mock.Of<IDatabaseProxyComponent>(p =>
                p.GetDb(typeof(DbFixtureJoint)) == Mock.Of<IDataSource>(d => d.GetDataTypedSource(typeof(DbFixtureJoint)) == typed.Object));
            var service = new FixtureMatchService(proxy);

            var first = Item(pipe, valve);
            Assert.True(service.MatchOrCreateJoint(first));
            var stored = Assert.Single(table);
            Assert.Equal((PipeFixtureType.Valve, ConnectionMethodType.Angle, true), (stored.JointType, stored.ConnectionMethod, stored.AutoFill));
            Assert.Equal(new IDbPipe[] { pipe, pipe }, stored.Branches.Pipes);

            // the same valve between the same pipes elsewhere takes the stored record and makes no second one
            var again = Item(pipe, valve);
            Assert.True(service.MatchOrCreateJoint(again));
            Assert.Same(stored, again.DbJoint);
            Assert.Single(table);
        }

        [Fact]
        public void Fitting_joints_loss_and_resistance_tables_and_device_nodes_read_back_with_their_rows()
        {
            var tee = new DbTubeJoint { JointType = PipeJointType.Tee };
            tee.Branches.DbPipeBranches[2].GeomShift = 15;
            var losses = new DbPipePreassureLoss();
            losses.Children.Add(new DbPipePreassureLossRow { Diameter = 20, CoolantFlow = 100, PreassureLoss = 12.5 });
            var resistances = new DbCoefficientOfLocalResistance();
            resistances.Children.Add(new DbCoefficientOfLocalResistanceRow { ConnectionType = "Tee", Diameter = 20, Coefficient = 1.5 });
            var node = new DbHtDeviceNode();
            node.Children.Add(new DbChoke { ChokeId = ChokeIds.FirstLeft, IsPresent = true, LengthFromBottom = 50 });

            var teeRead = new DbTubeJoint { JointType = PipeJointType.Tee, Structure = tee.Structure };
            var lossesRead = new DbPipePreassureLoss { Structure = losses.Structure };
            var resistancesRead = new DbCoefficientOfLocalResistance { Structure = resistances.Structure };
            var nodeRead = new DbHtDeviceNode { Structure = node.Structure };

            Assert.Equal(new[] { 0.0, 0, 15 }, teeRead.Branches.DbPipeBranches.Select(b => b.GeomShift));
            Assert.Equal(12.5, Assert.Single(lossesRead.Rows).PreassureLoss);
            Assert.Equal(("Tee", 1.5), (Assert.Single(resistancesRead.Rows).ConnectionType, resistancesRead.Rows[0].Coefficient));
            var choke = Assert.Single(nodeRead.GetChildren<DbChoke>());
            Assert.Equal((ChokeIds.FirstLeft, true, 50.0), (choke.ChokeId, choke.IsPresent, choke.LengthFromBottom));
        }

        private static PipeJointFixtureItem Item(IDbPipe pipe, DbFixture fixture)
        {
            // a fixture set between two pipes of one system
            var system = Mock.Of<IPipeJointsSystemItem>(i => i.Text == "T1");
            var branches = new FixtureJointBranches(new[] { Branch(pipe, new Point3d(1, 0, 0)), Branch(pipe, new Point3d(-1, 0, 0)) }, system);
            var item = new PipeJointFixtureItem(branches, false);
            var placed = new Mock<IAutoOrientedObject>();
            placed.As<IFixturePipeObject>().SetupGet(f => f.Db).Returns(fixture);
            Assert.True(item.TryAdd(branches, placed.Object));
            return item;
        }

        private static IPipeBranch Branch(IDbPipe pipe, Point3d direction) =>
            Mock.Of<IPipeBranch>(b => b.Pipe == pipe && b.Direction == direction && b.Segment == Mock.Of<ISystemSegmentThread>());

        private static DbFixtureJoint ReadBack(DbFixtureJoint saved, IDataSource source) =>
            new()
            {
                DataSource = source, DbName = saved.DbName, JointType = saved.JointType, JointCategory = saved.JointCategory,
                ConnectionMethod = saved.ConnectionMethod, AutoFill = saved.AutoFill, Structure = saved.Structure,
            };

        private static IDataObjectCollection Rows(IEnumerable<DbFixtureJoint> records)
        {
            var rows = records.Select(r => Mock.Of<IDataObject>(o => o.Object == r)).ToList();
            var collection = new Mock<IDataObjectCollection>();
            collection.As<IEnumerable<IDataObject>>().Setup(c => c.GetEnumerator()).Returns(() => rows.GetEnumerator());
            return collection.Object;
        }

        private static IDataSource Catalogue(params (Type Type, string Table, IDbObject Row)[] tables)
        {
            var types = new Mock<IDataTypeCollection>();
            var sources = new Mock<IDataTypedSourceCollection>();
            foreach (var (type, table, row) in tables)
            {
                var dataType = Mock.Of<IDataType>(t => t.Name == table && t.Type == type);
                types.Setup(t => t[type]).Returns(dataType);
                var typed = new Mock<IDataTypedSource>();
                typed.SetupGet(t => t.DataType).Returns(dataType);
                typed.Setup(t => t.GetDataObject(row.DbId)).Returns(Mock.Of<IDataObject>(o => o.Object == row));
                sources.Setup(s => s[table]).Returns(typed.Object);
            }

            var source = new Mock<IDataSource>();
            source.SetupGet(s => s.DataAssembly).Returns(Mock.Of<IDataAssembly>(a => a.DataTypes == types.Object));
            source.SetupGet(s => s.DataTypedSources).Returns(sources.Object);
            return source.Object;
        }
    }
}
