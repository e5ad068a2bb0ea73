using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating calculation's choice of a radiator for the area a room's heat asks of it: among the catalogue's
    /// radiators of the same kind, the one that covers the area with the least to spare (weighed by each one's heat
    /// flow density), else the one that falls least short; and the section count of a sectional radiator.
    /// </summary>
    public sealed class RadiatorSelectionTests
    {
        [Fact]
        public void The_smallest_radiator_that_covers_the_area_is_chosen_else_the_one_least_short()
        {
            var selector = new RadiatorsAutoSelector();
            var current = Radiator(1, 1.0, 500);
            var short1 = Radiator(2, 1.5, 500);
            var roomy = Radiator(3, 2.6, 500);
            var snug = Radiator(4, 2.2, 500);
            // gives less heat a square metre: 2.4 m² of it stand for only 2.0 m² of the current kind
            var weak = Radiator(5, 2.3, 400);

            Assert.Equal(4, selector.AutoSelectRadiatorFromDb(2.0, current, new[] { short1, roomy, snug, weak }));
            Assert.Equal(3, selector.AutoSelectRadiatorFromDb(2.0, current, new[] { weak, roomy }));
            Assert.Equal(2, selector.AutoSelectRadiatorFromDb(2.0, current, new[] { short1, Radiator(6, 1.2, 500) }));
            Assert.Equal(1, selector.AutoSelectRadiatorFromDb(0, current, new[] { snug }));
            Assert.Equal(-1, selector.AutoSelectRadiatorFromDb(2.0, null, new[] { snug }));

            Assert.Equal(9, selector.AutoSelectSectionCount(2.5, 4, 0.3));
            Assert.Equal(RadiatorsAutoSelector.MaxSectionCount, selector.AutoSelectSectionCount(100, 4, 0.3));
            Assert.Equal(1, selector.AutoSelectSectionCount(0.01, 4, 0.3));
            Assert.Equal(4, selector.AutoSelectSectionCount(2.5, 4, 0));
        }

        private static DbRadiator Radiator(int id, double heatArea, double density) =>
            new DbRadiator { DbId = id, HeatArea = heatArea, NominalHeatFlowDensity = density };
    }
}
