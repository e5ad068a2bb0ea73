/*
 * Supplies a property-visibility filter for fittings: IsNotVirtualFitting wraps one fitting and
 * rejects null at construction. It reports a property as visible exactly when that fitting is not
 * virtual, and it reads the flag on every request.
 */
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;

namespace Prisarix.Piping.Common.Fitting.PropertyVisible
{
    public class PropertyVisible
    {
        public class IsNotVirtualFitting : IFilterPropertyProvider
        {
            readonly TbFittingBase _fitting;
            public IsNotVirtualFitting(TbFittingBase fitting)
            {
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                this._fitting = fitting;
            }

            public bool Visible
            {
                get
                {
                    return !this._fitting.IsVirtualFitting;
                }
            }
        }
    }
}
