namespace Prisarix.Utils.BugsService;

/// <summary>
/// Sends bug reports and feedback to the bug tracking service.
/// </summary>
public interface IBugsService
{
	/// <summary>
	/// Files a bug; returns the service's result flag.
	/// </summary>
	bool AddBug(string summary, string description, string environment, string comment);

	/// <summary>
	/// Sends a feedback message; returns the service's result flag.
	/// </summary>
	bool AddFeedback(string summary, string description);
}
