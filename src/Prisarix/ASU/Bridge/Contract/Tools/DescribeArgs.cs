namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Args for describe. Pass exactly one of <c>Ref</c> (explicit reference
/// <c>@Standard:TPR-NAME</c> / <c>@Class:NAME</c>) or <c>Kind</c> (catalog kind when there is
/// no reference, e.g. a candidate in the generation pipeline).
/// </summary>
/// <param name="Ref">Explicit reference: <c>@Standard:TPR-NAME</c> or <c>@Class:NAME</c>.</param>
/// <param name="Kind">Catalog kind when no reference exists, e.g. <c>cable</c>.</param>
public sealed record DescribeArgs(string? Ref = null, string? Kind = null)
{
}
