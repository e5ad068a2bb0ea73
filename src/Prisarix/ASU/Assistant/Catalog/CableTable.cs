using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The cable table of the catalog.
/// </summary>
public sealed class CableTable : ProductTable<ElWire>
{
    public CableTable()
        : base("ElWire", "cable")
    {
    }

    /// <summary>
    /// The naming of a cable: its specification description, else its description.
    /// </summary>
    protected override string NamingOf(ElWire record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // A blank specification description falls through to the description; with both blank the
        // naming is empty, never null.
        return CatalogTable.FirstFilled(record.AutoDbSpecDescription!, record.DbDescription!) ?? string.Empty;
    }

    protected override string ManufacturerOf(ElWire record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // Unlike the naming, a blank manufacturer gives null, so CatalogRecord.Manufacturer can
        // fall back to the database title.
        return CatalogTable.FirstFilled(record.Manufacturer!)!;
    }

    /// <summary>
    /// The title of the category of the wire mark, <see langword="null"/> without a mark.
    /// </summary>
    protected override string? SubtypeOf(ElWire record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // A cable without a wire mark has no subtype; with one, a category without a display title
        // also gives null.
        return record.WireMark is { } mark ? CatalogTable.TitleOf(mark.WireCategory) : null;
    }

    /// <summary>
    /// A cable is counted in metres.
    /// </summary>
    protected override string? SummaryOf(ElWire _) => "counted in metres";
}
