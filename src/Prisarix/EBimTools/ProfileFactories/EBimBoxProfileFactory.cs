/*
 * Turns a box section into a four-corner polyline outline. Half the width and height are laid out
 * around the section's shift point, each corner is rotated by the given angle, and the corners go
 * into the profile together with the colour.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Prisarix.Extensions;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.Guard;
using Prisarix.Utils;

namespace Prisarix.EBimTools.ProfileFactories
{
    /// <inheritdoc />
    [Component]
    public sealed class EBimBoxProfileFactory : IEBimProfileFactory<BoxSectionItem, EBimPolyLineProfile>
    {
        #region IEBimProfileFactory Members

        public EBimPolyLineProfile Create(BoxSectionItem boxSectionItem, Angle angle, Color color)
        {
            ThrowIf.Argument.IsNull(boxSectionItem, nameof(boxSectionItem));
            ThrowIf.Argument.IsNull(angle, nameof(angle));
            ThrowIf.Argument.IsNull(color, nameof(color));

            // For X = 200 and Y = 100 the half sizes are x = 100 and y = 50. With zero shifts, the
            // corners before rotation are (100, 50), (100, -50), (-100, -50), (-100, 50), taken
            // round the rectangle in that order.
            var x = boxSectionItem.X / 2;
            var y = boxSectionItem.Y / 2;
            // The center takes ShiftY as its X and ShiftX as its Y, the same pairing the circle
            // profile factory uses.
            var center = new Point2D(boxSectionItem.ShiftY, boxSectionItem.ShiftX);

            var positions = new List<Position2D>
            {
                GetCornerPosition(center, x, y, angle),
                GetCornerPosition(center, x, -y, angle),
                GetCornerPosition(center, -x, -y, angle),
                GetCornerPosition(center, -x, y, angle)
            };

            return new EBimPolyLineProfile(positions, color);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the offsets to the center in millimetres, then rotates with Position2D.Zero as the
        /// pivot, so a nonzero shift turns along with the corner.
        /// </summary>
        private static Position2D GetCornerPosition(Point2D center, double xShift, double yShift, Angle angle)
        {
            return new Position2D(
                Coordinate.FromMm(center.X + xShift),
                Coordinate.FromMm(center.Y + yShift)
            ).Rotate(Position2D.Zero, angle);
        }

        #endregion
    }
}
