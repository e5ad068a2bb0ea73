using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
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
