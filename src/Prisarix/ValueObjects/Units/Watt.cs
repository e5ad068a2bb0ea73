/*
 * Read-only watt value with an internal constructor, and zero as the default.
 */
namespace Prisarix.ValueObjects.Units
{
    public struct Watt
    {
        internal Watt(double value) => Value = value;

        public double Value { get; }
    }
}
