/*
 * Writes one fire schema model to a file as XML with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;
using Prisarix.OPS.FireSchema.Model;
using Prisarix.Utils;

namespace Prisarix.OPS.FireSchema.Generator;

[Component]
public sealed class OpsFireSchemaModelToXmlFileSerializer : IOpsFireSchemaModelToXmlFileSerializer
{
    public void SerializeModelToFile(string xmlFile, OpsFireSchemaModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(xmlFile,nameof(xmlFile));

        // StreamWriter replaces any existing file at this path.
        using (var file = new StreamWriter(xmlFile))
        {
            // The serializer is built from the runtime type, so members of a derived model are
            // included as well.
            var xmlSerializer = new XmlSerializer(model.GetType());
            xmlSerializer.Serialize(file, model);
            file.Flush();
        }
    }
}
