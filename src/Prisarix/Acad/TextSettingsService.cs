using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Acad;

/// <summary>
/// Keeps the text style settings of the user in <see cref="FileName"/> in the user's local settings folder,
/// as an XML list of records. Before anything is saved there are no settings.
/// </summary>
[Component]
public sealed class TextSettingsService : ITextSettingsService
{
    /// <summary>
    /// Name of the settings file in the user's local settings folder.
    /// </summary>
    public const string FileName = "TextStyles.config";

    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<TextStyleSettingsRecord>));

    private readonly IDirectories _directories;

    public TextSettingsService(IDirectories directories)
    {
        Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
        _directories = directories;
    }

    private string FilePath => Path.Combine(_directories.LocalUserSettings, FileName);

    /// <summary>
    /// The settings saved last; an empty list when none are saved. A file that cannot be read throws.
    /// </summary>
    public IReadOnlyList<TextStyleSettingsRecord> LoadTextSettings()
    {
        var path = FilePath;
        if (!File.Exists(path))
            return Array.Empty<TextStyleSettingsRecord>();

        using var stream = File.OpenRead(path);
        return (List<TextStyleSettingsRecord>)Serializer.Deserialize(stream) ?? new List<TextStyleSettingsRecord>();
    }

    /// <summary>
    /// Replaces the saved settings with the given ones, creating the settings folder if needed.
    /// </summary>
    public void SaveTextSettings(IReadOnlyList<TextStyleSettingsRecord> recList)
    {
        Guard.ThrowIf.Argument.IsNull(recList, nameof(recList));

        var path = FilePath;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using var stream = File.Create(path);
        Serializer.Serialize(stream, new List<TextStyleSettingsRecord>(recList));
    }
}
