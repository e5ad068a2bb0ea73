/*
 * Converts every CSV dictionary in a fixed folder into an XML file of the same name beside it and
 * traces what share of entries has a translation.
 */
using System;
using System.IO;
using System.Linq;

namespace Prisarix.Platform.Localization.Serializers;

internal class ConvertersUtils
{
    public static void ConvertFromCsvToXml()
    {
        var csv = new LocalizationCsvSerializer();

        var xmlSerializer = new LocalizationXmlSerializer();

        var files = Directory.GetFiles(@"I:\en_done", "*.csv");

        int countAll = 0;
        int countTranslated = 0;

        foreach (var file in files)
        {
            var dic = csv.Deserialize(file);

            var filePath = Path.ChangeExtension(file, "xml");
            xmlSerializer.Serialize(filePath, dic);

            countTranslated += dic.Count(localizationStringInfo => !string.IsNullOrWhiteSpace(localizationStringInfo.Value));
            countAll += dic.Count;
        }
        // Same truncated percentage as CreateDefaultDictionaries: 3 translated of 8 gives 37.
        int percents = countTranslated * 100 / countAll;
        System.Diagnostics.Trace.WriteLine($"Done: {percents}% [{countTranslated}/{countAll}]");
    }
}
