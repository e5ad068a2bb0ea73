/*
 * Reads and writes string values under a named registry key.
 */
namespace Prisarix.Platform.IO;

public interface IRegistryDataProvider
{
	string GetRegistryKeyValue(string key, string valueName);

	void SetRegistryKeyValue(string key, string name, string value);
}
