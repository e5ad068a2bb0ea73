/*
 * Supplies a read-only flag that is true exactly while the wrapped vertical pipe linkup has
 * AutoSelectFittingType set, so the property locks then.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Piping.Common.Base.PropertyReadOnly;

public class PropertyReadOnly
{
    public sealed class FittingTypeIsAutoSelect : IReadOnlyPropertyProvider
    {
        private readonly ITbVerticalPipeLinkup _linkup;

        public FittingTypeIsAutoSelect(ITbVerticalPipeLinkup linkup)
        {
            _linkup = linkup;
        }

        public bool ReadOnly => _linkup.AutoSelectFittingType;
    }
}
