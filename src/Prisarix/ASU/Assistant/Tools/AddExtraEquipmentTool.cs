using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The project changes of 'add_extra_equipment': one kind of equipment into an object's specification.</summary>
public static class AddExtraEquipmentTool
{
    /// <summary>The largest quantity of one add, a misread figure past it.</summary>
    public const int MaxQuantity = 100000;

    /// <summary>Restate a catalog record as a wire-free kind of equipment of an object's specification.</summary>
    /// <exception cref="ToolFailure">The catalog has no such record, the object has no such specification, or it cannot be written.</exception>
    public static AddExtraEquipmentResult Run(AssistantContext context, ISpecificationExtras extras, AddExtraEquipmentArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(extras);
        Guard.ThrowIf.Argument.IsNull(args);

        // Zero, negative and anything past MaxQuantity are refused before any lookup, so a bad
        // figure never touches the catalog or the document.
        if (args.Quantity is < 1 or > MaxQuantity)
        {
            throw new ToolFailure("invalid_argument", $"Quantity {args.Quantity} is out of 1..{MaxQuantity}");
        }

        // The search is limited to Tables, so a complex or a kind marked as no extra equipment is
        // not found here even when the catalog holds it.
        CatalogRecord record = CatalogRecords.Find(context.Catalog, ToolArgs.Required(args.Record, "record"), Tables);
        SpecificationDocument document = SpecificationDocuments.Find(extras, context.Model, args.Element);
        // Writability is checked before the rows are read, so a read-only specification fails
        // before any change is built.
        extras.EnsureWritable(document);

        ExtraEquipment added = new(record.Table.Name, record.Bring<Prisarix.Data.IDbObject>(), args.Quantity);
        ImmutableArray<ExtraEquipment> rows = extras.Read(document);
        // One row per catalog reference: a repeat add replaces the existing row's quantity rather
        // than adding to it, so asking for 5 twice leaves 5, not 10.
        int index = ExtraEquipment.IndexOf(rows, added.Ref);
        extras.Write(document, index < 0 ? rows.Add(added) : rows.SetItem(index, added));

        // rows is the array read before the write, so rows[index] still holds the quantity that
        // was replaced; the result reports it, or null for a new row.
        return new(document.Name, added.View(), index < 0 ? null : rows[index].Quantity);
    }

    /// <summary>The kinds the tool may number into a specification: every kind of equipment bar complexes and the kinds marked as no extra equipment of a specification.</summary>
    private static readonly ImmutableArray<CatalogTable> Tables = CatalogTable.All.Where(table => table != CatalogTable.Complexes && !typeof(Prisarix.Data.SpecExtraEquipmentEditor.INotSpecExtraEquipment).IsAssignableFrom(table.Type)).ToImmutableArray();
}
