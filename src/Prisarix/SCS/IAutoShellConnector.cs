/*
 * A single method that connects the given shell distribution automatically.
 */
namespace Prisarix.SCS
{
	public interface IAutoShellConnector
	{
	    void AutoConnectShell(ScsShellDistr shell);
	}
}
