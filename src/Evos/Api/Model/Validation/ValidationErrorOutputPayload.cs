using Evos.Api.Model.Output;

namespace Evos.Api.Model.Validation;

/// <summary>
/// An output entry's payload that carries a validation error of the exchange model.
/// </summary>
public sealed class ValidationErrorOutputPayload : OutputPayload
{
    /// <summary>
    /// Makes the payload of <paramref name="error"/>.
    /// </summary>
    public ValidationErrorOutputPayload(ExchangeModelValidationError error)
    {
        Guard.ThrowIf.Argument.IsNull(error, nameof(error));
        Error = error;
    }

    /// <summary>
    /// The validation error.
    /// </summary>
    public ExchangeModelValidationError Error { get; }

    /// <inheritdoc/>
    public override string Message => Error.ToString();
}
