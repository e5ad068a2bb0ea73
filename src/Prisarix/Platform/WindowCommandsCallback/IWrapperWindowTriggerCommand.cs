/*
 * Runs a command that takes no argument.
 */
namespace Prisarix.Platform.WindowCommandsCallback;

public interface IWrapperWindowTriggerCommand
{
	void Execute();
}
