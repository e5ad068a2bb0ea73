/*
 * Holds a URL as a settable string.
 */
namespace Prisarix.Platform.PlatformIfaces;

public interface IUrlProvider
{
	string Url { get; set; }

}
