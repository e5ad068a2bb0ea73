namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A controller of a node template: signals of the template's field devices are tied to its ports, and modules hang on
/// its slots.
/// </summary>
public sealed class DbAsuNodeTemplateController : DbAsuNodeTemplateUnit
{
    /// <summary>The controller's title: its position, or the name of its catalog device when it has no position.</summary>
    public string Title => string.IsNullOrWhiteSpace(Position) ? CatalogDevice?.DbName ?? string.Empty : Position;
}
