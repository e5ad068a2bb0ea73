/*
 * Builds the localization commands for the symbol data of the current drawing. Each call pairs a
 * new string extractor over the symbol manager with a new serializer bound to an XML file named
 * after the current paper in the current localization folder.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.IO;

namespace Prisarix.Acad.UgoBase;

[Component]
public sealed class UgoBaseLocalizeCommands : IUgoBaseLocalizeCommands
{
    private readonly ILocalizationLoader _localizationLoader;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IWoUgoManager _woUgoManager;

    public UgoBaseLocalizeCommands(
        ILocalizationLoader localizationLoader,
        IAcadDBSetter acadDBSetter,
        IWoUgoManager woUgoManager)
    {
        // A missing dependency fails at construction rather than later when a command is built.
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
        Guard.ThrowIf.Argument.IsNull(localizationLoader, nameof(localizationLoader));

        _localizationLoader = localizationLoader;
        _acadDBSetter = acadDBSetter;
        _woUgoManager = woUgoManager;
    }

    public IFillLocalizeDictionaryCommand FillCommand()
    {
        // The file path is resolved here, when the command is created, so the paper active at this
        // moment decides which file is used.
        var serializer = new UgoBaseLocalizeSerializer(new LocalizationXmlSerializer(), GetFileName());
        return new FillLocalizeDictionaryCommand(new UgoBaseStringExtractor(_woUgoManager), serializer);
    }

    public ISetUgoLocalizationCommand SetCommand()
    {
        // Same extractor and serializer pairing as FillCommand; only the command type differs.
        var serializer = new UgoBaseLocalizeSerializer(new LocalizationXmlSerializer(), GetFileName());
        return new SetUgoLocalizationCommand(new UgoBaseStringExtractor(_woUgoManager), serializer);
    }

    /// <summary>
    /// Returns an empty path when there is no current paper, which the serializer treats as nothing
    /// to write.
    /// </summary>
    private string GetFileName()
    {
        _acadDBSetter.GetCurrentPaperName(out var paperPath);
        if (string.IsNullOrEmpty(paperPath))
        {
            return string.Empty;
        }

        // Only the paper's base name is kept, so papers with the same name in different folders
        // share one localization file.
        var fName = Path.GetFileNameWithoutExtension(paperPath);
        // Example: for paper "C:\p\Sheet1.dwg" the file is Sheet1.xml in the current localization
        // folder.
        var currDir = PathCombiner.Combine(_localizationLoader.CurrentLocalizationPath, fName + ".xml");
        return currDir;
    }
}
