/*
 * Read-only product details as strings: company, version, description and two support contacts.
 */
namespace Prisarix.Platform.Application;

public interface IAppInfo
{
	string Company { get; }
	string Version { get; }
	string Description { get; }
	string SupportEmail { get; }
	string SupportInet { get; }
}
