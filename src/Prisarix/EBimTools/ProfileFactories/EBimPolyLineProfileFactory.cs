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
    public sealed class EBimPolyLineProfileFactory : IEBimProfileFactory<PolyLineSectionItem, EBimPolyLineProfile>
    {
        #region IEBimProfileFactory Members

        /// <summary>
        /// Copies the section points over in millimetres and in their original order, rotated about
        /// the origin by the angle as in the box factory, but without swapping axes. An empty point
        /// list gives an empty profile.
        /// </summary>
        public EBimPolyLineProfile Create(PolyLineSectionItem polyLineSectionItem, Angle angle, Color color)
        {
            ThrowIf.Argument.IsNull(polyLineSectionItem, nameof(polyLineSectionItem));
            ThrowIf.Argument.IsNull(angle, nameof(angle));
            ThrowIf.Argument.IsNull(color, nameof(color));

            var positions = new List<Position2D>();
            foreach (var point in polyLineSectionItem.Points)
            {
                positions.Add(new Position2D(Coordinate.FromMm(point.X), Coordinate.FromMm(point.Y)).Rotate(Position2D.Zero, angle));
            }

            return new EBimPolyLineProfile(positions, color);
        }

        #endregion
    }
}
