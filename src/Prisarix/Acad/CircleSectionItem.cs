/*
 * Describes a circular cross-section element of the given radius, offset by the inherited shift,
 * and forwards radius and shift to the CAD wrapper. Cloning, equality and hashing all use those
 * three values.
 */
using Prisarix.Acad.CadWoIfaces;
using System;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    public class CircleSectionItem: SectionItem
    {
        public CircleSectionItem()
        {
        }

        public Double Radius { get; }

        /// <summary>
        /// Both shifts default to zero, so a circle built from a radius alone sits at the section
        /// origin.
        /// </summary>
        public CircleSectionItem(Double radius, Double shiftX = 0, Double shiftY = 0) : base(shiftX, shiftY)
        {
            Radius = radius;
        }

        public override void AddSectionItem(IWoCadView3DParts woWrap) => woWrap.AddCircleSectionItem(Radius, _shiftX, _shiftY);

        public override Object Clone() => new CircleSectionItem(Radius, ShiftX, ShiftY);

        public override Boolean Equals(SectionItem? other) => other is CircleSectionItem item &&
            base.Equals(other) &&
            Radius.EqualsWithEpsilon(item.Radius);

        public override Int32 GetHashCode()
        {
            var hash = ShiftX.GetHashCode();
            hash = (hash * 397) ^ ShiftY.GetHashCode();
            hash = (hash * 397) ^ Radius.GetHashCode();
            return hash;
        }
    }
}
