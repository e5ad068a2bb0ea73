using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.Ports;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS checks on the distribution cabinets and their patch panels, children of the cabinet layout check (ScsCheck)
    /// and the admissibility check that the SCS add-in's check group (ScsProjectChecks) lists. Panel numbers
    /// (CheckNumSwitchPanel21): in each cabinet a numbered panel's number is above zero and not taken by another panel of
    /// that cabinet (the same number in another cabinet is allowed), each fault an error against the cabinet; a panel with
    /// nothing connected is not numbered. Filling (CheckShellFilling): a cabinet whose highest panel ends past its units
    /// is one error, a cabinet with no panel passes. The cabinets and panels take their services from the container
    /// handed to them; their catalogue records come from the drawing's database.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CabinetPanelChecksTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
        private readonly IContainer _container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object;

        [Fact]
        public void Panels_numbered_zero_or_twice_in_a_cabinet_and_panels_past_its_units_are_errors_against_the_cabinet()
        {
            var emptyShell = DbScsShellDistr.EmptyObjRef;
            new DbScsShellDistr().SetEmptyObject(new DbScsShellDistr());
            try
            {
                Record(new DbScsShellDistr { DbId = 3, DbCellCount = 42 });
                Record(new DbScsSwitchUtpPanel { DbId = 5, SlotSize = 2 });
                var full = Cabinet("ШР1", (1, 1, true), (3, 1, true), (5, 0, true), (41, 7, false));
                var other = Cabinet("ШР2", (1, 1, true));
                var empty = Cabinet("ШР3");
                _net.Setup(n => n.GetNodes<ScsShellDistr>()).Returns(new List<ScsShellDistr> { full, other, empty });

                var numbers = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                    .Single(c => c.GetType().Name == "CheckNumSwitchPanel21");
                numbers.DoCheck();

                Assert.Equal((2, 2), (numbers.CountSuccObject, numbers.CountErrorObject));
                Assert.All(numbers.ErrorList, e => Assert.Same(full, Assert.Single(e.ErrorObject)));

                // (the admissibility check, its parent, asks the platform's container for the cable settings when made)
                var filling = new CheckShellFilling(_net.Object);
                filling.DoCheck();

                // ШР1's last panel takes units 41-42 of 42: it fits; one more unit would not
                Assert.Equal((3, 0), (filling.CountSuccObject, filling.CountErrorObject));
                ((ScsSwitchUtpPanel)full.PanelList.Last()).SlotNumberSerializer = 42;
                filling.DoCheck();
                Assert.Equal((2, 1), (filling.CountSuccObject, filling.CountErrorObject));
                Assert.Contains("ШР1", Assert.Single(filling.ErrorList).ErrorMsg);
                Assert.Same(full, Assert.Single(filling.ErrorList.Single().ErrorObject));
            }
            finally
            {
                new DbScsShellDistr().SetEmptyObject(emptyShell);
            }
        }

        /// <summary>
        /// The connections between panels (group ports on a panel, each to a master panel): a connection of no ports is an
        /// error against its panel's cabinet; one of more ports than its master panel has, an error against both cabinets
        /// (CheckNumSlaves17); and a panel whose connections take a port twice is one error against its cabinet
        /// (CheckDoubleUsageGp16).
        /// </summary>
        [Fact]
        public void Connections_of_no_ports_more_ports_than_the_master_panel_has_or_a_port_taken_twice_are_errors()
        {
            Record(new DbScsSwitchUtpPanel { DbId = 5, SlotsCount = 12 });
            var master = Cabinet("ШР1", (1, 1, true));
            var slave = Cabinet("ШР2", (1, 1, true), (3, 2, true));
            var masterPanel = (ScsSwitchPanel)master.PanelList.Single();
            var ports = new List<IScsPort>
            {
                Connection(slave.PanelList[0], masterPanel, 1, 0),
                Connection(slave.PanelList[0], masterPanel, 1, 13),
                Connection(slave.PanelList[0], masterPanel, 13, 1),
                Connection(slave.PanelList[1], masterPanel, 1, 12),
                Connection(slave.PanelList[1], masterPanel, 13, 12),
            };
            _net.Setup(n => n.GetNodes<IScsPort>()).Returns(ports);
            _net.Setup(n => n.GetNodes<ScsShellDistr>()).Returns(new List<ScsShellDistr> { master, slave });
            var children = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>();

            var counts = children.Single(c => c.GetType().Name == "CheckNumSlaves17");
            counts.DoCheck();
            Assert.Equal((3, 2), (counts.CountSuccObject, counts.CountErrorObject));
            Assert.Same(slave, Assert.Single(counts.ErrorList[0].ErrorObject));
            Assert.Equal(new IAcadObject[] { slave, master }, counts.ErrorList[1].ErrorObject);

            // ШР2's first panel takes its port 13 twice (1-13 and 13); the second takes 1-12 and 13-24
            var twice = children.Single(c => c.GetType().Name == "CheckDoubleUsageGp16");
            twice.DoCheck();
            Assert.Equal((2, 1), (twice.CountSuccObject, twice.CountErrorObject));
            Assert.Same(slave, Assert.Single(Assert.Single(twice.ErrorList).ErrorObject));
        }

        /// <summary>
        /// The label mask of a connection's cables (ScsGroupCordsMask): the "From" fields name the connection's own panel,
        /// the "To" fields its master panel.
        /// </summary>
        [Fact]
        public void A_connections_cable_mask_runs_from_its_own_panel_to_its_master_panel()
        {
            Record(new DbScsSwitchUtpPanel { DbId = 5, SlotsCount = 12 });
            var master = (ScsSwitchPanel)Cabinet("ШР1", (1, 1, true)).PanelList.Single();
            var port = (ScsGroupPort)Connection(Cabinet("ШР2", (1, 2, true)).PanelList[0], master, 1, 1);

            var mask = ScsGroupCordsMask.GetMaskData(port, new ScsCabelRecord(_net.Object));
            Assert.Equal(("2", "1"), (mask.PanelIndexFrom, mask.PanelIndexTo));
        }

        /// <summary>
        /// A panel inserted after another from its menu takes the next free slot; one that is not markable (a group panel)
        /// is titled with its slot and its catalogue name, which is its designation.
        /// </summary>
        [Fact]
        public void A_panel_inserted_after_another_is_titled_with_its_catalogue_name()
        {
            Record(new DbScsSwitchUtpPanel { DbId = 5, DbName = "PP-24" });
            var panel = (ScsPanel)Cabinet("ШР1", (1, 1, false)).PanelList.Single();
            var inserted = new ScsGroupPanel(_net.Object, _container) { DbId = 5 };
            _net.Setup(n => n.ObjectFactory.CreateDoFromDb(typeof(IDbScsPanel), It.IsAny<int>())).Returns(inserted);

            panel.GetMenuItems().Single(i => i.AutomationId == "_insertAfter").ClickDelegate(null);

            Assert.Equal("(2) PP-24", inserted.TitleName);
        }

        /// <summary>
        /// The cabinets' numbers and names (CheckShellName20): a cabinet's number on its floor is above zero; two cabinets
        /// in rooms of the same floor of a building share neither number nor name (one error each, against both); cabinets
        /// on another floor are not compared, and each pair that passes counts both cabinets.
        /// </summary>
        [Fact]
        public void Cabinets_of_one_floor_sharing_a_number_or_a_name_and_cabinets_numbered_zero_are_errors()
        {
            var room = Room(1, 1);
            var first = Named(room, 1, "ШР1");
            var same = Named(room, 1, "ШР1");
            var third = Named(room, 2, "ШР2");
            var upstairs = Named(Room(1, 2), 1, "ШР1");
            var unnumbered = Named(Room(1, 3), 0, "ШР4");
            _net.SetupGet(n => n.Nodes).Returns(new List<Prisarix.Common.Nets.INode> { first, same, third, upstairs, unnumbered });

            var names = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                .Single(c => c.GetType().Name == "CheckShellName20");
            names.DoCheck();

            Assert.Equal(3, names.ErrorCount);
            Assert.All(names.ErrorList.Take(2), e => Assert.Equal(new IAcadObject[] { first, same }, e.ErrorObject));
            Assert.Same(unnumbered, Assert.Single(names.ErrorList[2].ErrorObject));
            // ШР2 against each ШР1 of its floor
            Assert.Equal(4, names.CountSuccObject);
        }

        /// <summary>
        /// A patch panel takes no more cords of its work places' ports than its slots hold (ScsCheckSwitchPanels10):
        /// each port counts the cords of its kind (two for a twin port), the panel holds its slots times its own kind's;
        /// a panel over that is an error against its cabinet, a full one passes.
        /// </summary>
        [Fact]
        public void A_panel_whose_ports_bring_more_cords_than_its_slots_hold_is_an_error_against_its_cabinet()
        {
            Record(new DbScsSwitchUtpPanel { DbId = 5, SlotsCount = 12, PortType = new ScsPortType { InletCordCount = 1 } });
            var cabinet = Cabinet("ШР1", (1, 1, false), (3, 2, false));
            Ports(cabinet.PanelList[0], 6);
            Ports(cabinet.PanelList[1], 7);
            _net.Setup(n => n.GetNodes<ScsShellDistr>()).Returns(new List<ScsShellDistr> { cabinet });

            var cords = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                .Single(c => c.GetType().Name == "ScsCheckSwitchPanels10");
            cords.DoCheck();

            Assert.Equal((1, 1), (cords.CountSuccObject, cords.CountErrorObject));
            Assert.Same(cabinet, Assert.Single(Assert.Single(cords.ErrorList).ErrorObject));
        }

        // Twin ports (two cords each) of work places on a panel.
        private void Ports(IScsPanel panel, int count)
        {
            for (var i = 0; i < count; i++)
            {
                var kind = new ScsPortObjectDbKit { Db = new DbScsPortObject { PortType = new ScsPortType { InletCordCount = 2 } } };
                var port = new ScsPortDbKit();
                kind.Children.Add(port);
                panel.SlaveList.Add(new AcadObjectRef((ScsSwitchPanel)panel) { RefObject = new ScsPort(_net.Object) { DbPort = port } });
            }
        }

        // A room on a floor of a building.
        private RoomContour Room(int building, int floor)
        {
            var room = new RoomContour(_net.Object);
            room.AreaContours.Add(Mock.Of<IBuildingModelFloorContour>(f => f.BuildingIndex == building && f.RoomFloor == floor));
            return room;
        }

        // A cabinet in a room with its number on the floor and its name.
        private ScsShellDistr Named(RoomContour room, int number, string name)
        {
            var cabinet = new ScsShellDistr(_net.Object, _container) { ShellIndex = number, Label = name };
            cabinet.AreaContours.Add(room);
            return cabinet;
        }

        // A connection of a panel's ports (from the first, how many) to a master panel.
        private IScsPort Connection(IScsPanel panel, ScsSwitchPanel master, int start, int count)
        {
            var port = new ScsGroupPort(_net.Object) { StartPort = start, UsingPorts = count };
            ((ScsSwitchPanel)panel).SerializationInProgress = true;
            panel.AddChild(port);
            ((ScsSwitchPanel)panel).SerializationInProgress = false;
            port.Master = master;
            return port;
        }

        // A cabinet with its panels: (first unit, number, whether a port hangs on it).
        private ScsShellDistr Cabinet(string name, params (int Slot, int Number, bool Connected)[] panels)
        {
            // the panels come in as the drawing's load brings them, with no view rebuilt meanwhile
            var cabinet = new ScsShellDistr(_net.Object, _container) { DbId = 3, TitleName = name, SerializationInProgress = true };
            foreach (var (slot, number, connected) in panels)
            {
                var panel = new ScsSwitchUtpPanel(_net.Object, _container) { DbId = 5, PanelIndex = number, SlotNumberSerializer = slot };
                if (connected)
                {
                    panel.SlaveList.Add(new AcadObjectRef(panel) { RefObject = Mock.Of<IAcadObject>() });
                }

                cabinet.AddChild(panel);
            }

            cabinet.SerializationInProgress = false;
            return cabinet;
        }

        private void Record(Prisarix.Data.IDbObject record) =>
            _net.Setup(n => n.DatabaseObjects.GetDataObject(record.GetType(), record.DbId))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == record));
    }
}
