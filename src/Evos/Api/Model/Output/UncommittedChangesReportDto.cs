using System.Collections.Generic;

namespace Evos.Api.Model.Output;

/// <summary>
/// The report of a repository's local changes that are not committed yet: its transactions, each
/// with its operations. It travels as the payload of an output entry.
/// </summary>
public sealed class UncommittedChangesReportDto : OutputPayload
{
    /// <summary>
    /// The number of operations in all the transactions.
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// The uncommitted transactions, oldest first.
    /// </summary>
    public List<TransactionDto> Transactions { get; set; } = new List<TransactionDto>();

    /// <inheritdoc/>
    public override string Message =>
        $"Uncommitted changes: {TotalCount} operations in {Transactions.Count} transactions.";
}

/// <summary>
/// One uncommitted transaction of the report.
/// </summary>
public sealed class TransactionDto
{
    /// <summary> The transaction's id. </summary>
    public string Id { get; set; } = string.Empty;

    /// <summary> What the transaction did (publish, import ...). </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary> The transaction's operations in the order they were made. </summary>
    public List<OperationDto> Operations { get; set; } = new List<OperationDto>();
}

/// <summary>
/// One operation of an uncommitted transaction, with the names of what it changed.
/// </summary>
public sealed class OperationDto
{
    /// <summary> The operation's type name. </summary>
    public string OperationType { get; set; } = string.Empty;

    /// <summary> The operation's own text. </summary>
    public string Summary { get; set; } = string.Empty;

    /// <summary> The name of the property the operation changed, or null. </summary>
    public string? PropertyName { get; set; }

    /// <summary> The name of the object the operation changed (a product, a family, a type). </summary>
    public string? TargetName { get; set; }

    /// <summary> The model id of the object the operation changed. </summary>
    public string? TargetId { get; set; }

    /// <summary> The operation's public properties by name, with their types and values as text. </summary>
    public Dictionary<string, TypedValueDto> Details { get; set; } = new Dictionary<string, TypedValueDto>();
}

/// <summary>
/// A value as text together with the name of its type.
/// </summary>
public sealed class TypedValueDto
{
    /// <summary> The name of the value's type. </summary>
    public string Type { get; set; } = string.Empty;

    /// <summary> The value as text ("null" for none). </summary>
    public string Value { get; set; } = string.Empty;
}
