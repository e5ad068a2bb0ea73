/*
 * Read-only watts per square foot whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct WattPerSquareFeet
    {
        internal WattPerSquareFeet(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
