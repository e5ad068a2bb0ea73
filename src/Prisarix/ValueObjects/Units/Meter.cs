/*
 * Read-only meter value with an internal constructor, and zero as the default.
 */
namespace Prisarix.ValueObjects.Units
{
    public struct Meter
    {
        internal Meter(double value) => Value = value;

        public double Value { get; }
    }
}
