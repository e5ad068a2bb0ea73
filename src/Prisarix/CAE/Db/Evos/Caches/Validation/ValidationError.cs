/*
 * Pairs a validation message with the type it concerns; ToString, the only reader of these private
 * values, renders them as one line.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.CAE.Db.Evos.Caches.Validation;

public sealed class ValidationError
{
    private Type TargetType { [return: NotNull] get; }

    private string Message { [return: NotNull] get; }

    public ValidationError([NotNull] Type targetType, [NotNull] string message)
    {
        // Both values are required, so a null type or message fails at construction.
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(message);
        TargetType = targetType;
        Message = message;
    }

    public override string ToString() => $"[{TargetType.FullName}] {Message}";
}
