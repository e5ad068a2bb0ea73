/*
 * Shows a form for one error description passed as ErrorInfo.
 */
using Prisarix.Studio.Utils;


namespace Prisarix.Platform.BugsAndFeedback;

public interface IExceptionLoggerForm
{
	void Show(ErrorInfo info);
}
