/*
 * Extension that hashes a double from its truncated value and the upper 32 bits of its bit
 * pattern.
 */
namespace Prisarix.EBimSerializer.Serialize
{
    internal static class DoubleHelper
    {
        internal static unsafe int GetPersistentHashCode(this double value)
        {
            // Both +0.0 and -0.0 compare equal to 0, so they share hash 0.
            if (value == 0) return 0;
            var x = *(long*)&value;
            return (int)value ^ (int)(x >> 32);
        }
    }
}
