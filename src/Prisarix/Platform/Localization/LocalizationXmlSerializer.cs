/*
 * Reads and writes one dictionary's entries as an XML list of LocalizationStringInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Prisarix.Platform.Localization;

public sealed class LocalizationXmlSerializer : ILocalizationSerializer
{
    public string Extension => "xml";

    public void Serialize(string filePath, IEnumerable<LocalizationStringInfo> localizationStrings)
    {
        var serializer = new XmlSerializer(typeof(List<LocalizationStringInfo>));
        using var fileStream = new FileStream(filePath, FileMode.Create);
        serializer.Serialize(fileStream, localizationStrings.ToList());
    }

    public ICollection<LocalizationStringInfo>? Deserialize(string filePath)
    {
        var serializer = new XmlSerializer(typeof(List<LocalizationStringInfo>));
        // The file is opened before the try, so a missing file throws to the caller, while parse
        // errors inside give null.
        using var fileStream = new FileStream(filePath, FileMode.Open);

        try
        {
            if (serializer.Deserialize(fileStream) is not List<LocalizationStringInfo> dic)
            {
                // A document that isn't such a list reads as empty.
                return new List<LocalizationStringInfo>();
            }

            foreach (LocalizationStringInfo pair in dic)
            {
                // A literal backslash-n in the file becomes a line break after reading; Serialize
                // writes line breaks as they are.
                pair.DefaultValue = pair.DefaultValue.Replace(@"\n", "\n");
                pair.Value = pair.Value.Replace(@"\n", "\n");
            }

            return dic;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
