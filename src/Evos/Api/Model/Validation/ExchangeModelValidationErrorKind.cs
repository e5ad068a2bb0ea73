namespace Evos.Api.Model.Validation;

/// <summary>
/// What a validation of the exchange model found wrong.
/// </summary>
public enum ExchangeModelValidationErrorKind
{
    DuplicatedProducts,
    DuplicatedInstances,
    EmptyKeyProperty,
    ExcludedFamilyInKeyProperties,
    LinearProductHasOwnGraphic,
    LinearProductInstanceAxisIsNotLineSegment,
    LinearProductInstanceOverridesSegmentProperty,
    LinearProductProfileIsNotSymmetrical,
    MissingKeyPropertiesForAssemblyWithInstances,
    ProductInstanceHasProjectId,
    PropertyIsBothKeyAndNonKeyForAssemblyWithInstances,
}
