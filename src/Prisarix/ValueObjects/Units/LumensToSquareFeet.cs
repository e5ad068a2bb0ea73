/*
 * Read-only LumensToSquareFeet value whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct LumensToSquareFeet
    {
        internal LumensToSquareFeet(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
