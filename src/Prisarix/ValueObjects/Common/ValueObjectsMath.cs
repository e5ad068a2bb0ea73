/*
 * Picks the smaller or larger of two value objects of the same type by comparing ValueInSI, after
 * null guards on both arguments. The result is one of the given instances, not a new one.
 */
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Guard;

namespace Prisarix.ValueObjects.Common
{
    [PublicAPI]
    public static class ValueObjectsMath
    {
        [Pure]
        public static T Min<T>(T first, T second) where T : ValueInInternationalSystemOfUnits
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            ThrowIf.Argument.IsNull(second, nameof(second));
            // On a tie the first argument is returned, and Max does the same.
            return first.ValueInSI <= second.ValueInSI ? first : second;
        }

        [Pure]
        public static T Max<T>(T first, T second) where T : ValueInInternationalSystemOfUnits
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            ThrowIf.Argument.IsNull(second, nameof(second));
            return first.ValueInSI >= second.ValueInSI ? first : second;
        }
    }
}
