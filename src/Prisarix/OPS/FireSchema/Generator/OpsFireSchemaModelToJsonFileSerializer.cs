/*
 * Writes any reference-type model to a file as JSON, using Newtonsoft's default settings.
 */
using System.IO;
using Newtonsoft.Json;
using Prisarix.Utils;

namespace Prisarix.OPS.FireSchema.Generator;

[Component]
public sealed class OpsFireSchemaModelToJsonFileSerializer : IOpsFireSchemaModelToJsonFileSerializer
{
    public void SerializeModelToFile<T>(string jsonFile, T model) where T:class
    {
        Guard.ThrowIf.Argument.IsNull(jsonFile,nameof(jsonFile));
        Guard.ThrowIf.Argument.IsNull(model,nameof(model));

        // File.CreateText overwrites an existing file. The using block closes the file even if
        // serialization throws.
        using (var file = File.CreateText(jsonFile))
        {
            var serializer = new JsonSerializer();
            serializer.Serialize(file, model);
        }
    }
}
