/*
 * Describes a polyline cross-section element built from a mutable list of points plus the
 * inherited shift. Callers fill Points after construction, and the wrapper receives a fresh array
 * of newly built points. Clone copies the shift and every point, and equality compares the points
 * in order.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad
{
    public class PolyLineSectionItem: SectionItem
    {
        public List<Utils.Point3d.Point3d> Points { get; } = new List<Utils.Point3d.Point3d>();

        public PolyLineSectionItem()
        {
        }

        public PolyLineSectionItem(Double shiftX = 0, Double shiftY = 0) : base(shiftX, shiftY)
        {
        }

        public override void AddSectionItem(IWoCadView3DParts woWrap) => woWrap.AddPolyLineSectionItem(Points.ToArray()
                .Select(point => new Utils.Point3d.Point3d(point.X, point.Y, point.Z)).ToArray(),
            _shiftX, _shiftY);

        public override Object Clone()
        {
            var newSectionItem = new PolyLineSectionItem(ShiftX, ShiftY);
            foreach (var point in Points)
            {
                newSectionItem.Points.Add(point);
            }
            return newSectionItem;
        }

        public override Boolean Equals(SectionItem? other) => other is PolyLineSectionItem item &&
            base.Equals(other) &&
            Points.SequenceEqual(item.Points);

        /// <summary>
        /// Points are folded in with multiply-and-add rather than XOR, so their order changes the
        /// hash just as it changes the SequenceEqual result.
        /// </summary>
        public override Int32 GetHashCode()
        {
            var hash = ShiftX.GetHashCode();
            hash = (hash * 397) ^ ShiftY.GetHashCode();
            return Points
                .Aggregate(hash, (current, shellEntity) => (current * 397) + shellEntity.GetHashCode());
        }
    }
}
