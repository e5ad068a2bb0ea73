/*
 * Read-only value kept both as a double and as a float copy computed once in the constructor, so
 * the float may lose precision.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Punkt
    {
        internal Punkt(double value)
        {
            Value = value;
            FloatValue = (float)Value;
        }

        public double Value { get; }

        public float FloatValue { get; }
    }
}
