/*
 * Declares a service that numbers stand pipes, taking no arguments and returning nothing.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;

namespace Prisarix.Piping.Common.Module
{
    public interface IStandPipeNumberService
    {
        void NumberStandPipes();
    }
}
