/*
 * Opens offline or online help, each call returning a boolean result.
 */
namespace Prisarix.Studio.HelpPresenter
{
	public interface IHelpPresenter
	{
		bool ShowOfflineHelp();

		bool ShowOnlineHelp();
	}
}
