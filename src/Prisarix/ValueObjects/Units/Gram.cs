/*
 * Read-only mass in grams held in a sealed class, so a variable of this type can be null.
 */
namespace Prisarix.ValueObjects.Units
{
    public sealed class Gram
    {
        internal Gram(double value) => Value = value;

        public double Value { get; }
    }
}
