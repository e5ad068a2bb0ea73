using System.Collections.Generic;
using System.Linq;

namespace Evos.Api.Model.Validation;

/// <summary>
/// One error that a validation of the exchange model found: its kind, the product it concerns,
/// the container (the product or one of its instances) that has it and the containers it
/// conflicts with.
/// </summary>
public sealed class ExchangeModelValidationError
{
    /// <summary>
    /// Makes an error.
    /// </summary>
    /// <param name="kind">What is wrong.</param>
    /// <param name="product">The product the error concerns.</param>
    /// <param name="container">The container that has the error.</param>
    /// <param name="relatedContainers">The containers it conflicts with (none for most kinds).</param>
    public ExchangeModelValidationError(
        ExchangeModelValidationErrorKind kind,
        IReadOnlyExchangePropertyContainer product,
        IReadOnlyExchangePropertyContainer container,
        IEnumerable<IReadOnlyExchangePropertyContainer> relatedContainers)
    {
        Kind = kind;
        Product = product;
        Container = container;
        RelatedContainers = relatedContainers?.ToList() ?? new List<IReadOnlyExchangePropertyContainer>();
    }

    /// <summary>
    /// What is wrong.
    /// </summary>
    public ExchangeModelValidationErrorKind Kind { get; }

    /// <summary>
    /// The product the error concerns.
    /// </summary>
    public IReadOnlyExchangePropertyContainer Product { get; }

    /// <summary>
    /// The container that has the error.
    /// </summary>
    public IReadOnlyExchangePropertyContainer Container { get; }

    /// <summary>
    /// The containers the error conflicts with.
    /// </summary>
    public IReadOnlyList<IReadOnlyExchangePropertyContainer> RelatedContainers { get; }

    /// <inheritdoc/>
    public override string ToString() =>
        RelatedContainers.Count == 0 ? Kind.ToString() : $"{Kind} ({RelatedContainers.Count} related)";
}
