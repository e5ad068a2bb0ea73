using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// An item of a node template's kit that ties a signal of the template to a port of one of its controllers or modules.
/// </summary>
public sealed class DbAsuNodeTemplateLink : DbKitItem
{
    /// <summary>The id of the unit whose device gives the signal.</summary>
    [DatabaseSerializable]
    public int SignalUnitId { get; set; }

    /// <summary>The train id of the connection of the signal.</summary>
    [DatabaseSerializable]
    public int TrainId { get; set; }

    /// <summary>The id of the controller or module unit the signal is tied to.</summary>
    [DatabaseSerializable]
    public int ControllerUnitId { get; set; }

    /// <summary>The id of the port of that unit; 0 for none.</summary>
    [DatabaseSerializable]
    public int PortId { get; set; }

    /// <summary>The signal's place on the port.</summary>
    [DatabaseSerializable]
    public int SortOrder { get; set; }

    /// <summary>The unit the signal is tied to, found in the link's template; null when the template has it no more.</summary>
    public DbAsuNodeTemplateUnit? Controller =>
        (ParentKit as DbAsuNodeTemplate)?.Units.FirstOrDefault(unit => unit.UnitId == ControllerUnitId);

    /// <summary>The title of the unit the signal is tied to: its position, or its device's name; empty when it is gone.</summary>
    public string ControllerText => Controller switch
    {
        null => string.Empty,
        { } unit when !string.IsNullOrWhiteSpace(unit.Position) => unit.Position,
        { } unit => unit.CatalogDevice?.DbName ?? string.Empty,
    };

    /// <summary>The label of the port the signal is tied to; empty when the link names no port of the unit's device.</summary>
    public string PortText =>
        Controller?.CatalogDevice.Connections().FirstOrDefault(connection => connection.TrainId == PortId) is { } port
            ? PortSlots.LabelOf(port)
            : string.Empty;
}
