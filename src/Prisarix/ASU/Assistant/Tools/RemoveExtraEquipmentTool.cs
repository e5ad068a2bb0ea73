using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>remove_extra_equipment</c> takes one line of an extra-equipment spec: that row's units of equipment are no longer
/// wanted. The spec is written back whole.
/// </summary>
public static class RemoveExtraEquipmentTool
{
    /// <summary>Takes what the spec lists for the equipment among its lines.</summary>
    public static RemoveExtraEquipmentResult Run(AssistantContext context, ISpecificationExtras extras, RemoveExtraEquipmentArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(extras);
        Guard.ThrowIf.Argument.IsNull(args);

        var reference = ToolArgs.Required(args.Record, "record");
        var document = SpecificationDocuments.Find(extras, context.Model, args.Element);
        var lines = extras.Read(document);
        var wanted = CatalogRef.TryParse(reference);
        // A reference that fails to parse is treated like one the spec does not list, so both end
        // in not_found.
        var at = wanted is { } needed ? ExtraEquipment.IndexOf(lines, needed) : -1;

        if (at < 0)
        {
            // The failure lists every line as ref and database name, trimmed, so the caller can
            // retry with a valid reference.
            throw new ToolFailure("not_found", document.Name + " lists no " + reference.Trim() + ": take a reference " + "get_extra_equipment" + " gives", lines.Select(item => (item.Ref + " " + item.Record.DbName).TrimEnd()).ToImmutableArray());
        }

        // The spec is rewritten with only that one row taken out; a reference listed more than
        // once loses only the first match.
        extras.Write(document, lines.RemoveAt(at));

        // lines still holds the list as read, so lines[at] is the removed row even after the
        // write.
        return new RemoveExtraEquipmentResult(document.Name, lines[at].View());
    }
}
