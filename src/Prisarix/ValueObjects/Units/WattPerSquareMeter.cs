/*
 * Read-only watts per square meter whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct WattPerSquareMeter
    {
        internal WattPerSquareMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
