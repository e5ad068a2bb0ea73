namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Result of asu_delete_record (textual tool).
/// </summary>
/// <param name="Deleted">Canonical type-qualified reference of the deleted record (<c>@Equipment:A2.R3.2#BH-001</c>, <c>@Node:N11</c>, <c>@Installed:node#cab.dev</c>, <c>@Class:name</c>).</param>
public sealed record DeleteRecordResult(string Deleted)
{
}
