/*
 * Declares one read-only IsMultiThreads flag, which IPipeSettings inherits.
 */
namespace Prisarix.Piping.Common.Pipes
{
    public interface BrineRiaMultiThreadsProvider
    {
        bool IsMultiThreads { get; }
    }
}
