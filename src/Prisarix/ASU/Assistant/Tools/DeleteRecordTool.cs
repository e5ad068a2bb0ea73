using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The delete_record tool (<see href="_docs/prompts/designer/tools/DELETE_RECORD.md">DELETE_RECORD</see>), which
/// deletes a row of the project's database when the project uses none of it.</summary>
public static class DeleteRecordTool
{
    /// <summary>The most usages one refusal lists out of the ones it counts.</summary>
    private const int MaxListed = 10;

    /// <summary>Deletes the record and names the designation it had.</summary>
    /// <exception cref="ToolFailure">The reference is unknown or ambiguous, the record is used in the project, or the project's database keeps the row.</exception>
    public static DeleteRecordResult Run(AssistantContext context, DeleteRecordArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var catalog = context.Catalog;
        // Only a record of the project's own database can be deleted; OfProject narrows the match
        // to that.
        var candidate = CatalogRecords.Find(catalog, ToolArgs.Filled(args.Ref, "ref"), CatalogTable.All).OfProject(catalog);
        var described = CatalogRecords.Describe(candidate);
        // Usages are counted across the whole model before anything is removed, so a refused call
        // deletes nothing.
        var usages = RecordUses.Of(context.Model, catalog, candidate.Record);

        if (!usages.IsEmpty)
        {
            // The count reports every usage, but the hints hold at most MaxListed of them: with 25
            // usages, 10 are listed.
            throw new ToolFailure("refused",
                                  described + " is used " + usages.Length + " times in the project" + (usages.Length > MaxListed ? ", the first " + MaxListed + " listed" : string.Empty) + ": " +
                                  "replace it there or delete what uses it first", ImmutableArray.ToImmutableArray(usages.Take(MaxListed)));
        }

        // A false answer from RemoveRecord means the row stays; it is reported as a refusal, not
        // thrown as an error.
        if (!catalog.RemoveRecord(candidate.Table, candidate.Record))
        {
            throw new ToolFailure("refused", "The project's database did not let " + candidate.Ref + " go");
        }

        return new DeleteRecordResult(described);
    }
}
