/*
 * Read-only kilolumen value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloLumen
    {
        internal KiloLumen(double value) => Value = value;

        public double Value { get; }
    }
}
