/*
 * Visibility filter that shows a property only while the wrapped wire check's safety coefficient
 * Ksafe is above 1. It reads the value on every query.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.Electrica.Calc.CalcChecks.Checks;

namespace Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class IsSafetyCoefficient : IFilterPropertyProvider
        {
            private readonly IElWireIlongCheck _elWire;

            public IsSafetyCoefficient([NotNull] IElWireIlongCheck elWire)
            {
                Guard.ThrowIf.Argument.IsNull(elWire, nameof(elWire));
                _elWire = elWire;
            }

            /// <summary>
            /// The comparison is strict: Ksafe 1.0 hides the property, 1.05 shows it, and NaN hides
            /// it.
            /// </summary>
            public bool Visible => _elWire.Ksafe > 1;
        }
    }
}
