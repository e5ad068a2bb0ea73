namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A module of a node template: it hangs on a slot of a controller of the template, or stands on its own.
/// </summary>
public sealed class DbAsuNodeTemplateModule : DbAsuNodeTemplateUnit
{
    /// <summary>The unit id of the controller the module hangs on; 0 for a module that stands on its own.</summary>
    public int HostUnitId { get; set; }

    /// <summary>The id of the controller's slot the module takes; 0 for none.</summary>
    public int HostPortId { get; set; }

    /// <summary>The module's title: its position, or the name of its catalog device when it has no position.</summary>
    public string Title => string.IsNullOrWhiteSpace(Position) ? CatalogDevice?.DbName ?? string.Empty : Position;
}
