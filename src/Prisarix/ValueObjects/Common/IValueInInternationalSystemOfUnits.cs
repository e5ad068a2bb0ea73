/*
 * Exposes a quantity's magnitude as a double in SI units, read through ValueInSI.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Common
{
    [PublicAPI]
    public interface IValueInInternationalSystemOfUnits
    {
        double ValueInSI { get; }
    }
}
