using System.Collections.Immutable;
using Prisarix.ASU.Arrangement;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// Snapping a part dragged on a cabinet plate (Prisarix.ASU.Arrangement.PlateSnap), which the arrangement of a cabinet rests on: an
    /// edge within reach of a neighbour's edge or of a frame's inner wall is taken, flush outside a neighbour that the
    /// part crosses; out of reach, or where the edge is not allowed, the part goes to a whole step off the row origin.
    /// </summary>
    public sealed class PlateSnapTests
    {
        private static readonly ImmutableArray<PlateRect> None = ImmutableArray<PlateRect>.Empty;

        [Fact]
        public void A_part_snaps_to_an_edge_in_reach_or_else_to_a_whole_step_off_the_row_origin()
        {
            var rail = new PlateRect(0, 0, 100, 200);
            var part = new PlateRect(103.6, 52.4, 120, 40);
            var origin = new RowOrigin(10.2, 5);

            var landed = PlateSnap.Land(part, ImmutableArray.Create(rail), None, 10, origin, rect => true);
            Assert.Equal(new PlateRect(100, 52, 120, 40), landed.Bounds);
            Assert.Equal(100, landed.LineX);
            Assert.Null(landed.LineY);

            var refused = PlateSnap.Land(part, ImmutableArray.Create(rail), None, 10, origin, rect => rect.Left != 100);
            Assert.Equal(103.2, refused.Bounds.Left, 6);
            Assert.Null(refused.LineX);

            var unrowed = PlateSnap.Land(part, None, None, 10, new RowOrigin(10.2), rect => true);
            Assert.Equal(52.4, unrowed.Bounds.Bottom);
            Assert.Null(unrowed.LineY);

            var inFrame = PlateSnap.Land(new PlateRect(475, 300, 120, 40), None,
                ImmutableArray.Create(new PlateRect(0, 0, 600, 800)), 10, origin, rect => true);
            Assert.Equal(480, inFrame.Bounds.Left);
            Assert.Equal(600, inFrame.LineX);
        }
    }
}
