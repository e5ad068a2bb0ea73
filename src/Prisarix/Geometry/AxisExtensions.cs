/*
 * Converts an Axis value to its underlying integer with a plain cast, so it can serve as an index.
 */
using JetBrains.Annotations;

namespace Prisarix.Geometry
{
    [PublicAPI]
    public static class AxisExtensions
    {
        [PublicAPI]
        public static int AsIndex(this Axis self)
        {
            return (int)self;
        }
    }
}
