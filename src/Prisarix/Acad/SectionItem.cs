/*
 * Base for cross-section elements. It holds the X and Y shift in protected fields that subclasses
 * pass to the CAD wrapper, and it requires each subclass to add itself to a wrapper and to clone
 * itself.
 */
using System;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    public abstract class SectionItem: ICloneable, IEquatable<SectionItem>
    {
        protected Double _shiftX;
        protected Double _shiftY;

        public abstract void AddSectionItem(IWoCadView3DParts woWrap);

        public abstract Object Clone();

        protected SectionItem()
        {
        }

        protected SectionItem(Double shiftX, Double shiftY)
        {
            _shiftX = shiftX;
            _shiftY = shiftY;
        }

        public Double ShiftX
        {
            get { return _shiftX; }
            set { _shiftX = value; }
        }

        public Double ShiftY
        {
            get { return _shiftY; }
            set { _shiftY = value; }
        }

        /// <summary>
        /// Requiring the exact same runtime type keeps, for example, a circle and a box from ever
        /// comparing equal on their shifts alone.
        /// </summary>
        public virtual Boolean Equals(SectionItem? other) => other is not null && GetType() == other.GetType() &&
            ShiftX.EqualsWithEpsilon(other.ShiftX) &&
            ShiftY.EqualsWithEpsilon(other.ShiftY);
    }
}
