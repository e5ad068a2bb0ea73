using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS check's children on the ports' cables and the fittings' catalogue links, as the SCS check lists them: a
    /// port with no cable is one error against its owner (CheckCountIScsPort23); every cord of a port is counted on its
    /// own, and a cord with no catalogue record (DbId -1) is an error against the port's owner (CheckPortCabel06); a
    /// fitting is linked to the catalogue only by a positive DbId, else an error against the node that carries it
    /// (CheckFittingsDbId).
    /// </summary>
    public sealed class PortCableChecksTests
    {
        [Fact]
        public void Ports_without_cables_cords_not_in_the_catalogue_and_unlinked_fittings_are_errors_against_their_owners()
        {
            var net = new Mock<IAcadNet>();
            var empty = Port("Р1", out var emptyOwner);
            var mixed = Port("Р2", out var mixedOwner, 7, -1, 12);
            net.Setup(n => n.GetNodes<IScsPort>()).Returns(new List<IScsPort> { empty, mixed });
            // a fitting is data on the node drawn for it, which the error names
            var nodes = new[] { -1, 0, 5 }.Select(_ => Mock.Of<IAcadNode>()).ToList();
            var fittings = new[] { -1, 0, 5 }.Select((id, i) => Mock.Of<IFittingDataObject>(f => f.DbId == id && f.MainOwner == nodes[i])).ToList();
            net.Setup(n => n.GetNodes<IFittingDataObject>()).Returns(fittings);
            var children = new ScsCheck(net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>();

            var noCable = Run(children, "CheckCountIScsPort23");
            Assert.Equal((1, 1), (noCable.CountSuccObject, noCable.CountErrorObject));
            var error = Assert.Single(noCable.ErrorList);
            Assert.Contains("Р1", error.ErrorMsg);
            Assert.Same(emptyOwner, Assert.Single(error.ErrorObject));

            var notInCatalogue = Run(children, "CheckPortCabel06");
            Assert.Equal((2, 1), (notInCatalogue.CountSuccObject, notInCatalogue.CountErrorObject));
            error = Assert.Single(notInCatalogue.ErrorList);
            Assert.Contains("Р2", error.ErrorMsg);
            Assert.Same(mixedOwner, Assert.Single(error.ErrorObject));

            var unlinked = Run(children, "CheckFittingsDbId");
            Assert.Equal((1, 2), (unlinked.CountSuccObject, unlinked.CountErrorObject));
            Assert.Equal(nodes.Take(2), unlinked.ErrorList.Select(e => Assert.Single(e.ErrorObject)));
        }

        private static CaeBaseCheck Run(IEnumerable<CaeBaseCheck> children, string name)
        {
            var check = children.Single(c => c.GetType().Name == name);
            check.DoCheck();
            return check;
        }

        private static IScsPort Port(string name, out IAcadNode owner, params int[] cordIds)
        {
            owner = Mock.Of<IAcadNode>(o => o.TitleName == "РМ " + name);
            var port = new Mock<IScsPort>();
            port.SetupGet(p => p.TitleName).Returns(name);
            port.SetupGet(p => p.MainOwner).Returns(owner);
            port.SetupGet(p => p.UsingCords).Returns(cordIds
                .Select(id => new CabelRecord { UsingCord = Mock.Of<ICord>(c => c.DbId == id) }).ToList());
            return port.Object;
        }
    }
}
