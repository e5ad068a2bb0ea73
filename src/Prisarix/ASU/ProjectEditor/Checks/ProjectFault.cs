using System;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Rows;
using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
///     A fault the check found in the project, with the record it belongs to.
/// </summary>
/// <param name="Message">The text of the fault, the way it is shown to the operator.</param>
/// <param name="Record">The object the fault belongs to.</param>
/// <param name="Place">The row of the project tree the object is shown in, when there is one.</param>
/// <remarks>
///     Faults are equal by the message and the key of the record: its type and its identifier.
/// </remarks>
public sealed record ProjectFault(string Message, IDbObject? Record, TreeRowKey? Place = null)
{
    /// <summary>
    ///     Creates the fault out of the message and its arguments.
    /// </summary>
    public static ProjectFault Of(AsuProjectEditorLocalizationDictionary message, IDbObject? record, TreeRowKey place,
        params object[] args)
    {
        // Only the arguments are checked here; the message and the record pass through as given.
        Guard.ThrowIf.Argument.IsNull(args);

        return new(FaultTexts.Format(message, args), record, place);
    }

    /// <inheritdoc />
    public bool Equals(ProjectFault? other) => other != null
        && Message == other.Message
        && RecordKey == other.RecordKey;

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(Message, RecordKey);

    /// <summary>
    /// A record without an id counts as id 0, so two such records of the same type make equal
    /// faults when their messages match; a fault without a record has no type.
    /// </summary>
    private (Type? Table, int Id) RecordKey =>
        (Record?.GetType(), (Record as IDbIdProvider)?.DbId ?? 0);
}
