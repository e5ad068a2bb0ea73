/*
 * Supplies a settable user e-mail, a release and environment string, and setting-file calls.
 */
namespace Prisarix.Platform.BugsAndFeedback;

public interface IUserJiraInfoService
{
	string EMail
	{
		get;
		set;
	}

	string Release
	{
		get;
	}

	string GetEnv();

	public string LoadUserEmail();

	public void CreateSettingFile();
}
