/*
 * Declares EnsureIdle, an operation with no arguments or result.
 */
namespace Prisarix.CAE.AiBridge.Calls;

public interface ICommandLine
{
    void EnsureIdle();
}
