/*
 * Percent value whose constructor, unlike most of these unit types, is public.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Percent
    {
        public Percent(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
