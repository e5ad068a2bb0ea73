/*
 * Visibility filter that shows a property only while the wrapped current check has IsCompensator
 * set. Visible reads the flag on every query, so a later change to the flag takes effect without
 * rebuilding the filter.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.Electrica.Calc.CalcChecks.Checks;

namespace Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class ElCurrentCheckIsCompensator : IFilterPropertyProvider
        {
            private readonly IElCurrentCheck _currentCheck;

            public ElCurrentCheckIsCompensator([NotNull] IElCurrentCheck currentCheck)
            {
                Guard.ThrowIf.Argument.IsNull(currentCheck, nameof(currentCheck));
                _currentCheck = currentCheck;
            }

            /// <summary>
            /// Reads the flag live rather than caching it from construction time.
            /// </summary>
            public bool Visible => _currentCheck.IsCompensator;
        }
    }
}
