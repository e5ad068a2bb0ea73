/*
 * Supplies the user data directory path as a string.
 */
namespace Prisarix.Studio.Utils;

public interface IApplicationUserDataPath
{
	string UserDataPath
	{
		get;
	}
}
