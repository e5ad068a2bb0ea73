/*
 * Linear density in grams per meter, held in an immutable sealed class built inside this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public sealed class GramPerMeter
    {
        internal GramPerMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
