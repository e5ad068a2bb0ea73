namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Result of asu_delete.
/// </summary>
/// <param name="Deleted">Canonical reference of the deleted element.</param>
public sealed record DeleteResult(string Deleted)
{
}
