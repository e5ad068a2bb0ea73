/*
 * Reads where translated dictionaries live and fills the shared localization entries from them at
 * construction. A settings file in the user data folder names a dictionary folder, relative to
 * that file, and an extension that picks one of the registered serializers. Each dictionary in
 * LocalizationManager is read from the file named after it in that folder, and loaded texts go
 * into the Value of matching entries, which LocalizationManager then returns.
 * CreateDefaultDictionaries and SaveLocalizationSettings write the other way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using JetBrains.Annotations;
using Prisarix.Platform.Localization.Serializers;
using Prisarix.Studio.Utils;

namespace Prisarix.Platform.Localization;

[Utils.Component(AutoActivate = true)]
internal sealed class LocalizationLoader : ILocalizationLoader
{
    private readonly PlatformIfaces.IMessageBox _messageBox;
    private readonly IApplicationUserDataPath _applicationUserDataPath;

    private const string LocalizationSettingsFileName = "localizationSettings.xml";
    private const string LocalizationXmlNodeName = "LocalizationFilePath";
    private const string LocalizationExtensionNodeName = "LocalizationExtension";
    /// <summary>
    /// Defaults to xml; replaced by the extension element of the settings file when present.
    /// </summary>
    private string _dictionaryExtension = "xml";

    /// <summary>
    /// Serializers keyed by their Extension, which is what the extension setting must match.
    /// </summary>
    private readonly Dictionary<string, ILocalizationSerializer> _serializers = new Dictionary<string, ILocalizationSerializer>();

    public LocalizationLoader([NotNull] PlatformIfaces.IMessageBox messageBox, [NotNull] IApplicationUserDataPath applicationUserDataPath)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(applicationUserDataPath);

        _messageBox = messageBox;
        _applicationUserDataPath = applicationUserDataPath;

        AddSerializer(new LocalizationXmlSerializer());
        AddSerializer(new LocalizationCsvSerializer());

        // Settings must be read first, because LoadLocalization needs the folder and extension
        // they set.
        LoadLocalizationSettings();
        LoadLocalization();
    }

    public string? CurrentLocalizationPath { get; set; }

    private void LoadLocalization()
    {
        // An extension with no registered serializer leaves serializer null, and every dictionary
        // is then skipped, keeping its default texts.
        _serializers.TryGetValue(_dictionaryExtension, out var serializer);
        foreach (ILocalizationDictionary enumManager in LocalizationManager.Dictionaries)
        {
            DeserializeEnumDictionary(CurrentLocalizationPath, serializer, enumManager);
        }
    }

    public void CreateDefaultDictionaries(string localizationPath)
    {
        // Nothing is written unless the configured extension has a serializer, yet the loop below
        // writes with every registered serializer, so each dictionary gets both an xml and a csv
        // file.
        if (!_serializers.TryGetValue(_dictionaryExtension, out var serializer) || serializer == null)
        {
            return;
        }

        foreach (ILocalizationSerializer serial in _serializers.Values)
        {
            int countAll = 0;
            int countTranslated = 0;
            foreach (ILocalizationDictionary enumManager in LocalizationManager.Dictionaries)
            {
                SerializeEnumDictionary(localizationPath, serial, enumManager);
                countAll += enumManager.Count;
                countTranslated += enumManager.ValueCount;
            }
            // Integer percent, truncated: 150 translated of 200 entries gives 75, 2 of 3 gives 66.
            int percents = countTranslated * 100 / countAll;
            Trace.Write($"Translated: {percents}% [{countTranslated}]/[{countAll}]");
        }
    }

    public void SerializeEnumDictionary(string localizationPath, ILocalizationSerializer serializer, ILocalizationDictionary dictionary)
    {
        // The name is the dictionary name with the serializer's extension, inside
        // localizationPath, the same file DeserializeEnumDictionary looks for.
        string fullPath = Path.ChangeExtension(OS.PathCombiner.Combine(localizationPath, dictionary.DictionaryName), serializer.Extension);

        // An existing file is deleted before the serializer writes.
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
        }

        serializer.Serialize(fullPath, dictionary.Values);
    }

    private void DeserializeEnumDictionary(
        string? currentLocalizationPath, 
        ILocalizationSerializer? serializer, 
        ILocalizationDictionary dictionary)
    {
        // No serializer, no configured folder or no dictionary name means nothing is loaded.
        if (serializer == null || string.IsNullOrEmpty(currentLocalizationPath) || dictionary.DictionaryName == null)
        {
            return;
        }

        string fullPath = Path.ChangeExtension(OS.PathCombiner.Combine(currentLocalizationPath, dictionary.DictionaryName), serializer.Extension);
        // A dictionary without a file keeps its default texts silently.
        if (!File.Exists(fullPath))
        {
            return;
        }

        var loadedStrings = serializer.Deserialize(fullPath);
        // Null means the file failed to parse, as the XML serializer returns on an exception; the
        // user is told and the dictionary keeps what it had.
        if (loadedStrings == null)
        {
            _messageBox.Show($@"Failed opening dictionary {fullPath}", "Error", PlatformIfaces.MessageBoxButton.OK, PlatformIfaces.MessageBoxImage.Exclamation);
            return;
        }

        foreach (LocalizationStringInfo loadedStringInfo in loadedStrings)
        {
            // Matched by Identifier, the enum member name; unknown identifiers are ignored and
            // only Value is taken, so default texts still come from the attributes.
            LocalizationStringInfo? enumInfo = dictionary.Values.FirstOrDefault(v => v.Identifier == loadedStringInfo.Identifier);
            if (enumInfo != null)
            {
                enumInfo.Value = loadedStringInfo.Value;
            }
        }
    }

    private string LocalizationSettingsPath
    {
        get
        {
            // Reading and writing settings both need the user data folder; without it this throws.
            if (_applicationUserDataPath.UserDataPath == null)
            {
                throw new NullReferenceException(nameof(_applicationUserDataPath.UserDataPath));
            }

            return OS.PathCombiner.Combine(_applicationUserDataPath.UserDataPath, LocalizationSettingsFileName);
        }
    }
        
    /// <summary>
    /// Writes the two elements that LoadLocalizationSettings reads, under a LocalizationFile root.
    /// </summary>
    public void SaveLocalizationSettings()
    {
        string fileName = LocalizationSettingsPath;   
        var settings = new XmlWriterSettings { Indent = true };
        using XmlWriter writer = Wrapper.XmlWriterWrapper.Create(fileName, settings); 
        Guard.ThrowIf.Variable.IsNull(writer);
        writer.WriteStartDocument();
        writer.WriteStartElement("LocalizationFile");
        writer.WriteElementString(LocalizationXmlNodeName, CurrentLocalizationPath);
        writer.WriteElementString(LocalizationExtensionNodeName, _dictionaryExtension);
        writer.WriteEndElement();
        writer.WriteEndDocument();
    }
    
    private void LoadLocalizationSettings()
    {
        // Any failure while reading, such as malformed XML, is caught and ignored, leaving
        // whatever values were set before it.
        try
        {
            // An already set path takes precedence over the settings file.
            if (!string.IsNullOrEmpty(CurrentLocalizationPath))
            {
                return;
            }

            string fileName = LocalizationSettingsPath;
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            if (doc.DocumentElement == null)
            {
                return;
            }
            XmlNode? currentNode = doc.DocumentElement.SelectSingleNode(LocalizationXmlNodeName);
            if (!string.IsNullOrEmpty(currentNode?.InnerText))
            {
                // The folder element is resolved against the settings file's own folder, so a
                // relative entry becomes a full path beside it.
                string? folder = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(folder))
                {
                    CurrentLocalizationPath =
                        Path.GetFullPath(OS.PathCombiner.Combine(folder, currentNode.InnerText));
                }
            }

            XmlNode? extensionNode = doc.DocumentElement.SelectSingleNode(LocalizationExtensionNodeName);
            // A missing extension element keeps the current extension; an empty one sets it to an
            // empty string, which no serializer matches.
            _dictionaryExtension = extensionNode?.InnerText ?? _dictionaryExtension;
        }
        catch (Exception)
        {
        }
    }

    private void AddSerializer(ILocalizationSerializer serializer)
    {
        // The first serializer registered for an extension is kept; later ones are ignored.
        if (!_serializers.ContainsKey(serializer.Extension))
        {
            _serializers.Add(serializer.Extension, serializer);
        }
    }
}
