/*
 * Declares a parameterless factory that creates floor contours.
 */
using Prisarix.Piping.Common.Base;

namespace Prisarix.Piping.Common.Module
{
    public interface ITbFloorContourFactory
    {
        ITbFloorContour Create();
    }
}
