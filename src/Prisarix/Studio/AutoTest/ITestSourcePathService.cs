/*
 * Returns the parser chosen for a given string value.
 */
namespace Prisarix.Studio.AutoTest;

public interface ITestSourcePathService
{
	IParser GetParser(string val);
}
