/*
 * Loads and holds the user's property mapping from ifcPropertiesMapper.xml in a PropertiesMapping
 * folder under the user data path. The constructor creates the folder and loads the map, and
 * ReloadMap reads it again. A missing file is replaced by a sample map written to disk. A file
 * that deserializes to null shows an error box and is also replaced by the sample map.
 */
using System.IO;
using Prisarix.Acad.ObjectsStuff;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping;

[Component]
public sealed class AcadObjectStringPropertiesMapping: IAcadObjectStringPropertiesMapping
{
    private readonly IMessageBox _messageBox;
    private readonly string _propertiesMapFile;
    private PropertiesMap? _propertiesMap;

    public AcadObjectStringPropertiesMapping(
        IGlobVarsService globVarsService,
        IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        _messageBox = messageBox;
        // globVarsService is cast directly to IApplicationUserDataPath, so a service that does not
        // implement it throws InvalidCastException here.
        var folder = PathCombiner.Combine(((IApplicationUserDataPath)globVarsService).UserDataPath, "PropertiesMapping");
        Directory.CreateDirectory(folder);
        _propertiesMapFile = PathCombiner.Combine(folder, "ifcPropertiesMapper.xml");
        _propertiesMap = Load();
    }

    public PropertiesMap GetPropertiesMap()
    {
        // Load returns a non-null map on every path it takes, so the field is set once
        // construction finishes.
        return _propertiesMap!;
    }

    public void ReloadMap()
    {
        _propertiesMap = Load();
    }

    private PropertiesMap Load()
    {
        if (!File.Exists(_propertiesMapFile))
        {
            return CreateSampleMap();
        }
        var mySerializer = new Serializer<PropertiesMap>();
        var map = mySerializer.Deserialize(_propertiesMapFile);
        if (map == null)
        {
            _messageBox.Show($"File has invalid data {_propertiesMapFile}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // CreateSampleMap also saves, which overwrites the invalid file with the sample
            // contents.
            map = CreateSampleMap();
        }
        return map;
    }

    /// <summary>
    /// The sample holds one object, "ObjectTypeId", with one property, "PropertyId". It shows the
    /// XML shape the user is expected to edit.
    /// </summary>
    private PropertiesMap CreateSampleMap()
    {
        var map = new PropertiesMap();
        var objectProperties = new ObjectProperties();
        var propertyMap = new PropertyMapInfo { Text = "TextValue", Category = "CategoryValue"};
        objectProperties.Properties.Add("PropertyId", propertyMap);
        map.Objects.Add("ObjectTypeId", objectProperties);
        Save(map);
        return map;
    }

    private void Save(PropertiesMap map)
    {
        var mySerializer = new Serializer<PropertiesMap>();
        mySerializer.Serialize(_propertiesMapFile, map);
    }
}
