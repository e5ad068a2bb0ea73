namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Args for asu_delete_record. <c>Ref</c> must parse to a record reference — type-qualified
/// (<c>@Equipment:A2.R3.2#BH-001</c>, bare <c>@Class:name</c>) or a record code (<c>BH-001</c>);
/// the server deletes that Equipment/Node/Installed/Class record from the current edition
/// (index + dictionary rewritten atomically).
/// </summary>
/// <param name="Ref">Record reference or record code.</param>
public sealed record DeleteRecordArgs(string Ref)
{
}
