/*
 * Contract for writing one fire schema model to an XML file.
 */
#nullable enable
using Prisarix.OPS.FireSchema.Model;

namespace Prisarix.OPS.FireSchema.Generator;

public interface IOpsFireSchemaModelToXmlFileSerializer
{
	void SerializeModelToFile(string xmlFile, OpsFireSchemaModel model);
}
