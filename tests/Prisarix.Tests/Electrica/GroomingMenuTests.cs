using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingFrom;
using Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo;
using Prisarix.Electrica.AddIn.CadContextMenu.Grooming;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// A route segment's cable laying entries of the CAD context menu (the Electrica add-in's grooming, copy-from and
    /// copy-to builders): all three are offered for one picked segment laid in a canal of its own (a box, tray or tube,
    /// not a simple canal), and none for a segment in a simple canal, one without a canal, or two segments picked.
    /// </summary>
    public sealed class GroomingMenuTests
    {
        [Fact]
        public void A_segment_in_a_canal_of_its_own_offers_the_grooming_wizard_and_both_copies()
        {
            var open = Mock.Of<ICadOpenService>();
            var utils = Mock.Of<IWireTraceSegmentUtils>();
            var builders = new List<ICommandBuilder>
            {
                new GroomingCommandBuilder(new GroomingCadCommand(Mock.Of<IElGroomCableShowWizardService>(), open)),
                new CopyGroomingFromCommandBuilder(new CopyGroomingFromCadCommand(utils, open)),
                new CopyGroomingToCommandBuilder(new CopyGroomingToCadCommand(utils, open)),
            };
            var inTray = Segment(Mock.Of<IScsCanal>(c => c.IsSimpleCanal == false));
            var inSimpleCanal = Segment(Mock.Of<IScsCanal>(c => c.IsSimpleCanal == true));
            var withoutCanal = Segment(null);
            IEnumerable<string> Offered(params IAcadObject[] picked)
            {
                var objects = new ReadOnlyCollection<IAcadObject>(picked);
                return builders.Where(b => b.Support(objects)).SelectMany(b => b.GetContextMenuCommands(objects)).Select(c => c.Command.Name);
            }

            Assert.Equal(new[] { "GROOMING", "COPY_GROOMING_FROM", "COPY_GROOMING_TO" }, Offered(inTray));
            Assert.Empty(Offered(inSimpleCanal));
            Assert.Empty(Offered(withoutCanal));
            Assert.Empty(Offered(inTray, inTray));
            Assert.Empty(Offered(Mock.Of<IAcadNode>()));
        }

        private static IScsWireTraceSegment Segment(IScsCanal canal)
        {
            var segment = new Mock<IScsWireTraceSegment>();
            segment.Setup(s => s.GetChild<IScsCanal>()).Returns(canal);
            return segment.Object;
        }
    }
}
