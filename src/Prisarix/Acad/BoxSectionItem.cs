/*
 * Describes a rectangular cross-section element of size X by Y, offset by the inherited shift.
 * When added, it hands those four values to the CAD wrapper, and cloning, epsilon-based equality
 * and hashing all use the same four values.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    public class BoxSectionItem: SectionItem
    {
        public BoxSectionItem()
        {
        }

        public Double X { get; }

        public Double Y { get; }

        public BoxSectionItem(double xSize, double ySize, double xShift, double yShift) : base(xShift, yShift)
        {
            X = xSize;
            Y = ySize;
        }

        public override void AddSectionItem(IWoCadView3DParts woWrap) => woWrap.AddBoxSectionItem(X, Y, _shiftX, _shiftY);

        public override Object Clone() => new BoxSectionItem(X, Y, ShiftX, ShiftY);

        public override Boolean Equals(SectionItem? other) => other is BoxSectionItem item &&
            base.Equals(other) &&
            X.EqualsWithEpsilon(item.X) && 
            Y.EqualsWithEpsilon(item.Y);

        /// <summary>
        /// Combines the shifts first, then the sizes, multiplying by 397 before each XOR so that
        /// the order of the fields affects the result.
        /// </summary>
        public override Int32 GetHashCode()
        {
            var hash = ShiftX.GetHashCode();
            hash = (hash * 397) ^ ShiftY.GetHashCode();
            hash = (hash * 397) ^ X.GetHashCode();
            hash = (hash * 397) ^ Y.GetHashCode();
            return hash;
        }
    }
}
