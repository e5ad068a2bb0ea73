namespace Prisarix.Utils.BugsService;

/// <summary>
/// The service that takes bug reports and feedback of the users to the bug tracker.
/// </summary>
public interface IBugsService
{
	/// <summary>
	/// Sends a bug report; returns whether the tracker took it.
	/// </summary>
	bool AddBug(string summary, string description, string environment, string comment);

	/// <summary>
	/// Sends a feedback message; returns whether the tracker took it.
	/// </summary>
	bool AddFeedback(string summary, string description);
}
