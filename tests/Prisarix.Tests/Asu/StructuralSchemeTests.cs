using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Reports.StructuralScheme;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The layout of the automation project's structural scheme on numbered sheets, which the command that draws the
    /// scheme hands to the CAD: each controller and its modules get their boxes, labels and lines.
    /// </summary>
    public class StructuralSchemeTests
    {
        [Fact]
        public void ASectionsControllerAndItsModulesAreLaidOutWithTheirTitlesOnTheFirstSheet()
        {
            var section = new StructuralSection("Section 1", "Cabinet 1",
                ImmutableArray.Create(new StructuralController(Part("PLC-1"), ImmutableArray.Create(Part("DI-16"), Part("DO-8")))),
                ImmutableArray<CabinetLink>.Empty);

            var sheets = StructuralSchemeLayout.Arrange(ImmutableArray.Create(section), 2.5, text => text.Length * 1.75);

            var first = sheets.First();
            Assert.Equal(1, first.Number);
            var labels = first.Picture.Labels.Select(label => label.Text).ToList();
            Assert.Contains("PLC-1", labels);
            Assert.Contains("DI-16", labels);
            Assert.Contains("DO-8", labels);
            Assert.NotEmpty(first.Picture.Lines);
        }

        private static StructuralPart Part(string title) =>
            new StructuralPart(title, "", ImmutableArray<NodeLink>.Empty, ImmutableArray<BusLink>.Empty);
    }
}
