/*
 * Builds a test source path string from any number of string arguments.
 */
namespace Prisarix.Platform.AutoTest;

public interface ITestSourcePathFormater
{
	string Format(params string[] args);
}
