/*
 * Declares a parameterless conversion step with no result, used for trace threads.
 */
namespace Prisarix.Piping.Common.Pipes
{
    public interface ITbTraceThreadConverter
    {
        void Convert();
    }
}
