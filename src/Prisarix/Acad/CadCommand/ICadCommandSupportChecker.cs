/*
 * Answers whether a command name is supported, and offers a separate Notify call.
 */
namespace Prisarix.Acad.CadCommand;

public interface ICadCommandSupportChecker
{
    bool Support(string commandName);
    void Notify();
}
