using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.SCS.AddIn;
using Prisarix.SCS.CheckModule.Checks;
using Prisarix.SCS.Module;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS project checks "admissibility" (CheckAdmissibility, listed by the SCS add-in's check group
    /// ScsProjectChecks): a horizontal cable's length with its reserves (ScsPort.SafeCabelLength, in mm) must lie
    /// between the settings' minimum and the copper maximum (in m), an optical cable's is not limited, and a canal filled over 100 % is an error against
    /// the segment that holds it. The settings come from the platform's container, as the check asks for them.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class AdmissibilityCheckTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void Cable_lengths_outside_the_limits_and_overfilled_canals_are_errors_against_their_owners()
        {
            var net = new Mock<IAcadNet>();
            // a cord with no catalogue record reads as the empty wire (copper); record 7 is an optical cable (set below)
            var database = new Mock<IModelDatabase>();
            net.SetupGet(n => n.DatabaseObjects).Returns(database.Object);
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire());
            var settings = new ScsValueSettingService(Mock.Of<IAcadNetFactory>(f => f.NewNet() == net.Object))
            {
                MaxCuprumLength = 90, MinHorizontalLength = 15
            };
            var container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
            container.Setup(c => c.Resolve<IScsValueSettingService>()).Returns(settings);
            container.Setup(c => c.Resolve<Prisarix.Settings.ISettingsService>()).Returns(Mock.Of<Prisarix.Settings.ISettingsService>());
            var ports = new List<IScsPort>
            {
                Port(net.Object, "Р1", 90000), Port(net.Object, "Р2", 90001), Port(net.Object, "Р3", 14999),
                Port(net.Object, "Р4", 15000), Port(net.Object, "Р5", 300000, new ScsCord(net.Object) { DbId = 7 })
            };
            net.Setup(n => n.GetNodes<IScsPort>()).Returns(ports);

            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, container.Object);
            try
            {
                var optical = new ElWire { DbId = 7, WireMark = new ElWireMark { WireCategory = DbWireCategory.OPTIC } };
                database.Setup(d => d.GetDataObject(typeof(ElWire), 7)).Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == optical));
                var canals = new List<ScsCanal> { Canal(net.Object, 100), Canal(net.Object, 100.01) };
                net.Setup(n => n.GetNodes<ScsCanal>()).Returns(canals);
                var admissibility = new ScsProjectChecks(Mock.Of<IEmptyTraceCanalCreatorService>()).GetChecks(net.Object)
                    .OfType<CheckAdmissibility>().Single();
                admissibility.DoCheck();

                var children = admissibility.GetChildren<CaeBaseCheck>();
                var lengths = children.Single(c => c.GetType().Name == "CheckLengthUtp24");
                Assert.Equal(2, lengths.CountErrorObject);
                Assert.Equal(1, lengths.CountSuccObject);
                Assert.Contains("Р2", lengths.ErrorList[0].ErrorMsg);
                Assert.Contains("Р3", lengths.ErrorList[1].ErrorMsg);
                Assert.All(lengths.ErrorList, e => Assert.Equal("Шкаф", Assert.Single(e.ErrorObject).TitleName));
                var filling = children.Single(c => c.GetType().Name == "WcCheckCanalFilling");
                Assert.Equal(1, filling.CountSuccObject);
                Assert.Equal(1, filling.CountErrorObject);
                Assert.Contains(canals[1].TitleName, Assert.Single(filling.ErrorList).ErrorMsg);
            }
            finally
            {
                ContainerField.SetValue(null, saved);
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        private static IScsPort Port(IAcadNet net, string name, double safeLengthMm, ScsCord cord = null)
        {
            var cabinet = new Mock<IAcadNode>();
            cabinet.SetupGet(c => c.TitleName).Returns("Шкаф");
            var port = new Mock<IScsPort>();
            port.SetupGet(p => p.TitleName).Returns(name);
            port.SetupGet(p => p.MainOwner).Returns(cabinet.Object);
            port.SetupGet(p => p.ParentObject).Returns(Mock.Of<IAcadObject>(panel => panel.TitleName == "Панель"));
            port.SetupGet(p => p.SafeCabelLength).Returns(safeLengthMm);
            port.SetupGet(p => p.UsingCords).Returns(new List<CabelRecord> { new CabelRecord { UsingCord = cord ?? new ScsCord(net) } });
            return port.Object;
        }

        private static ScsCanal Canal(IAcadNet net, double filling) => new ScsCanal(net) { Filling = filling };
    }

    /// <summary>The test sets the platform's container for its checks: it runs alone, not beside other tests.</summary>
    [CollectionDefinition(nameof(AdmissibilityCheckTests), DisableParallelization = true)]
    public sealed class AdmissibilityCheckTestsAlone
    {
    }
}
