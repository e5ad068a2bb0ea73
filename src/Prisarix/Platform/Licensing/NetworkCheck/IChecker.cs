/*
 * Checks one key string and answers with true or false.
 */
namespace Prisarix.Platform.Licensing.NetworkCheck;

public interface IChecker
{
	bool Check(string key);
}
