using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.SCS;
using Prisarix.SCS.Reports;
using Prisarix.Studio.DocCore;
using Prisarix.WireCommon.Reports;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The cables of the SCS equipment specification: the specification builder that the SCS specification commands make
    /// (CaeSpecificationBuilder over the floors, with the cable collector SpecCordCollector) adds, for the ports it
    /// lists, one cable line per catalogue cable, counted in whole metres of each port's length with reserves (mm,
    /// rounded) times the port's cables of that kind. Ports that no trace reached (length not above 0), ports on no
    /// panel, ports the specification's marker filter hides and cables with no catalogue record add nothing; the lines
    /// take the filter's markers.
    /// </summary>
    public sealed class CableSpecificationTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };

        [Fact]
        public void Each_catalogue_cable_gets_one_line_of_the_rounded_metres_of_the_ports_that_use_it()
        {
            var hidden = Port(25000, true, (7, 1));
            var ports = new[]
            {
                Port(32600, true, (7, 2), (-1, 1)), Port(12400, true, (7, 1), (9, 1)), Port(-1, true, (7, 1)),
                Port(5000, false, (7, 1)), hidden,
            };
            var filter = new Mock<IMarkersFiltersInfo>();
            filter.Setup(f => f.ShowObject(It.IsAny<IMarkableObject>())).Returns<IMarkableObject>(o => o != hidden);
            var builder = new CaeSpecificationBuilder<WireSpecificationFloor, ScsFloorContour>(Mock.Of<IDocumentObjectsFilter>(), filter.Object);
            builder.AddCollector(new SpecCordCollector());

            var lines = ((IExtraObjectCollector)builder).CollectObjects(_net.Object, new HashSet<IDbSpecificationObject>(ports),
                new HashSet<IDbSpecificationObject>(), filter.Object).Cast<ScsCord>().ToList();

            // 33 m twice and 12 m of cable 7, 12 m of cable 9
            Assert.Equal(new[] { (7, 78.0), (9, 12.0) }, lines.Select(c => (c.DbId, c.SpecCount)).OrderBy(l => l.DbId));
            Assert.All(lines, c => filter.Verify(f => f.SetMarkersToObject(c), Times.Once));
        }

        // A port with its length with reserves (mm), whether it hangs on a panel, and its cables (catalogue record, count).
        private IDbSpecificationObject Port(double safeLength, bool onPanel, params (int DbId, int Count)[] cables)
        {
            var port = new Mock<IScsPort>();
            port.SetupGet(p => p.CabelLength).Returns(safeLength);
            port.SetupGet(p => p.SafeCabelLength).Returns(safeLength);
            port.SetupGet(p => p.UsingCords).Returns(cables
                .Select(c => new CabelRecord { UsingCord = new ScsCord(_net.Object) { DbId = c.DbId }, CabelCount = c.Count }).ToList());
            port.As<IAcadMasterSlaveObject>().SetupGet(p => p.Master).Returns(onPanel ? Mock.Of<IAcadMasterSlaveObject>() : null);
            port.As<IMarkableObject>();
            return port.As<IDbSpecificationObject>().Object;
        }
    }
}
