/*
 * Contract supplying the file name used for the XML fire schema.
 */
#nullable enable
namespace Prisarix.OPS.FireSchema.Generator;

public interface IOpsFireSchemaXmlFileNameProvider
{
	string GetXmlFileName();
}
