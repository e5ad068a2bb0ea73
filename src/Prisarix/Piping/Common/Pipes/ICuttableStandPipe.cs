/*
 * Declares a net object whose stand pipe can be cut above or below.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Pipes
{
    public interface ICuttableStandPipe : INetObject
    {
        void CutUpStandPipe();

        void CutDownStandPipe();
    }
}
