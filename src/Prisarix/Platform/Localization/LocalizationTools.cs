/*
 * Round-trips untranslated texts through a semicolon-separated CSV file for translators.
 * SaveNotLocalizedData exports every entry with an empty Value from all dictionaries, with its
 * dictionary name, identifier and default text. LoadNewLocalizedData reads such a file back and
 * copies the filled-in texts into the shared entries. It then has the loader write every
 * dictionary into the folder of that CSV file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Platform.CommonDialogs;
using Prisarix.Platform.Localization.Serializers;

namespace Prisarix.Platform.Localization;

[Utils.Component]
public sealed class LocalizationTools : ILocalizationTools
{
    private readonly ILocalizationLoader _dicLocalizationLoader;
    private readonly IOpenFileDialogService _openFileDialogService;
    private readonly IFolderBrowserDialogService _folderBrowserDialogService;
    private readonly GlobalLocalizationCsvSerializer _csvSerializer = new GlobalLocalizationCsvSerializer();
    /// <summary>
    /// Export file name; the extension comes from the CSV serializer, giving
    /// NotLocalizedValues.csv.
    /// </summary>
    private readonly string _notLocalizedFileName = "NotLocalizedValues";

    public LocalizationTools(
        ILocalizationLoader dicLocalizationLoader,
        IOpenFileDialogService openFileDialogService,
        IFolderBrowserDialogService folderBrowserDialogService)
    {
        Guard.ThrowIf.Argument.IsNull(folderBrowserDialogService);
        Guard.ThrowIf.Argument.IsNull(openFileDialogService);
        Guard.ThrowIf.Argument.IsNull(dicLocalizationLoader);

        _dicLocalizationLoader = dicLocalizationLoader;
        _openFileDialogService = openFileDialogService;
        _folderBrowserDialogService = folderBrowserDialogService;
    }

    public void SaveNotLocalizedData()
    {
        List<GlobalLocalizationStringInfo> data = GetNotLocalizedData();
        // With nothing untranslated, no folder dialog opens and no file is written.
        if (data.Count == 0)
        {
            return;
        }
        var path = GetOutputPath();
        // An empty or null folder result ends here without writing.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        var filePath = OS.PathCombiner.Combine(path, _notLocalizedFileName + "." + _csvSerializer.Extension);
        _csvSerializer.Serialize(filePath, data);
    }

    public void LoadNewLocalizedData()
    {
        var filePath = GetCsvFile();
        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }
        var data = _csvSerializer.Deserialize(filePath);
        // Rows the serializer dropped, such as ones without four columns, don't count; an empty
        // result changes nothing.
        if (data.Count == 0)
        {
            return;
        }

        SetLocalizedData(data);

        var path = Path.GetDirectoryName(filePath);
        // Writes every dictionary, in every registered format, beside the chosen CSV file.
        _dicLocalizationLoader.CreateDefaultDictionaries(path);
    }


    private string? GetCsvFile()
    {
        return _openFileDialogService.SelectSingleFile("csv files (* .csv) | * .csv");
    }

    private string? GetOutputPath()
    {
        return _folderBrowserDialogService.GetFolder("Select folder to unload dictionaries", false);
    }

    private List<GlobalLocalizationStringInfo> GetNotLocalizedData()
    {
        var data = new List<GlobalLocalizationStringInfo>();
        foreach (ILocalizationDictionary localizationDictionary in LocalizationManager.Dictionaries)
        {
            foreach (LocalizationStringInfo localizationStringInfo in localizationDictionary.Values)
            {
                // Only entries with an empty Value are exported; whitespace-only values count as
                // translated here.
                if (string.IsNullOrEmpty(localizationStringInfo.Value))
                {
                    data.Add(new GlobalLocalizationStringInfo(localizationDictionary.DictionaryName,
                        localizationStringInfo.Identifier, localizationStringInfo.DefaultValue));
                }
            }
        }
        return data;
    }

    private void SetLocalizedData(ICollection<GlobalLocalizationStringInfo> data)
    {
        foreach (ILocalizationDictionary localizationDictionary in LocalizationManager.Dictionaries)
        {
            // Rows are matched by dictionary name, then by identifier within it.
            var dataDic = data.Where(x => x.DictionaryName == localizationDictionary.DictionaryName).ToList();
            foreach (LocalizationStringInfo stringInfo in localizationDictionary.Values)
            {
                // Entries that already have a translation are never overwritten by the file; if an
                // identifier appears twice, the first row wins.
                if (string.IsNullOrEmpty(stringInfo.Value))
                {
                    var track = dataDic.FirstOrDefault(x => x.Identifier == stringInfo.Identifier);
                    if (track != null)
                    {
                        stringInfo.Value = track.Value;
                    }
                }
            }
        }
    }
}
