/*
 * Produces one string and takes no input.
 */
namespace Prisarix.Studio.AutoTest;

public interface IParser
{
	string Parse();
}
