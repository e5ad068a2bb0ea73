using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Db.DbTables.TrainDevices;

/// <summary>
/// One train (slot socket kind) in the kit of a catalogue device: the connection type it serves, how many
/// sockets of it the device has and the number and name they get.
/// </summary>
[ItemSerializable]
public class DbOpsTrainKitItem : DbKitItem
{
    /// <summary>
    /// Connection type of the train; null until one is chosen.
    /// </summary>
    [PropertyOrder(100)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectionType, Category = PlatformLocalizationDictionary.General)]
    public DbOpsLink DbSlotSocket { get; set; }

    /// <summary>
    /// Id of the train within the device; slot sockets made from it keep the id to stay matched with it.
    /// </summary>
    [PropertyOrder(101)]
    [DatabaseSerializable]
    [Property(Text = ObjectLibOpsLocalizationDictionary.Train, Category = PlatformLocalizationDictionary.General, Visible = false)]
    public int TrainId { get; set; }

    /// <summary>
    /// Number of the train shown on the device.
    /// </summary>
    [PropertyOrder(102)]
    [DatabaseSerializable]
    [Property(Text = ObjectLibOpsLocalizationDictionary.TrainNumber, Category = PlatformLocalizationDictionary.General)]
    public int Number { get; set; }

    /// <summary>
    /// Name of the train; slot sockets made from it are named after it.
    /// </summary>
    [PropertyOrder(103)]
    [DatabaseSerializable]
    [Property(Text = ObjectLibOpsLocalizationDictionary.TsTrainName, Category = PlatformLocalizationDictionary.General)]
    public string TrainName
    {
        get => _trainName;
        set
        {
            _trainName = value ?? string.Empty;
            Text = _trainName;
        }
    }

    private string _trainName = string.Empty;

    /// <summary>
    /// Number of sockets of this train the device has.
    /// </summary>
    [PropertyOrder(104)]
    [DatabaseSerializable]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.General)]
    public int Count { get; set; } = 1;

    /// <summary>
    /// Group the sockets of this train fall in; None when no connection type is chosen.
    /// </summary>
    public OpsBusSocketType GetDeviceSocketType() =>
        DbSlotSocket == null
            ? OpsBusSocketType.None
            : DbOpsLink.GetDeviceSocketType(DbSlotSocket.LinkType, DbSlotSocket.AddressType, DbSlotSocket.ElLinkType);

    /// <summary>
    /// Label of the socket with the given number: the train name when it is set, else the name of the
    /// connection type followed by the number.
    /// </summary>
    public string GetDefaultSocketLabel(int number)
    {
        if (!string.IsNullOrEmpty(TrainName))
        {
            return TrainName;
        }

        var linkName = DbSlotSocket?.DbName ?? string.Empty;
        return string.IsNullOrEmpty(linkName) ? number.ToString() : $"{linkName} {number}";
    }
}
