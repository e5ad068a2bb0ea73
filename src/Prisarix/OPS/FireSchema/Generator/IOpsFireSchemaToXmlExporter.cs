/*
 * Contract for exporting the fire schema as XML into a directory.
 */
#nullable enable
namespace Prisarix.OPS.FireSchema.Generator;

public interface IOpsFireSchemaToXmlExporter
{
	void Export(string outDirectory);
}
