/*
 * Contract for writing any reference-type model to a JSON file.
 */
#nullable enable
namespace Prisarix.OPS.FireSchema.Generator;

public interface IOpsFireSchemaModelToJsonFileSerializer
{
	void SerializeModelToFile<T>(string jsonFile, T model) where T : class;
}
