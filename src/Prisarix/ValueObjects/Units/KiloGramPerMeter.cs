/*
 * Immutable kilograms-per-meter value held in an internally created sealed class.
 */
namespace Prisarix.ValueObjects.Units
{
    public sealed class KiloGramPerMeter
    {
        internal KiloGramPerMeter(double value) => Value = value;

        public double Value { get; }
    }
}
