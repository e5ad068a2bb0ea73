using System.Collections.Generic;
using Evos.Api.Model.Identifiers;
using Prisarix.Common.ValueObjects.Common;

namespace Evos.Api.Model;

/// <summary>
/// A product of a built exchange model, read only.
/// </summary>
public interface IReadOnlyExchangeProduct : IReadOnlyExchangePropertyContainer
{
    /// <summary> The instances of other products this product is made of. </summary>
    IReadOnlyList<IReadOnlyExchangeProductInstance> ProductInstances { get; }
}

/// <summary>
/// A product the model adds to the repository, read only.
/// </summary>
public interface IReadOnlyNewExchangeProduct : IReadOnlyExchangeProduct
{
}

/// <summary>
/// A product already stored in the repository, read only.
/// </summary>
public interface IReadOnlyExistingExchangeProduct : IReadOnlyExchangeProduct
{
    /// <summary> The identifier of the product in the repository. </summary>
    EvosModelId ProductId { get; }
}

/// <summary>
/// An instance of a product inside another, read only.
/// </summary>
public interface IReadOnlyExchangeProductInstance : IReadOnlyExchangePropertyContainer
{
    /// <summary> The product that holds the instance. </summary>
    IReadOnlyExchangeProduct Owner { get; }

    /// <summary> The product the instance is an instance of. </summary>
    IReadOnlyNewExchangeProduct Product { get; }

    /// <summary> The engineering system the instance belongs to, or null. </summary>
    IReadOnlyExchangeSystem? System { get; }
}

/// <summary>
/// An engineering system of the model, read only.
/// </summary>
public interface IReadOnlyExchangeSystem : IReadOnlyExchangePropertyContainer
{
    /// <summary> The designation of the system. </summary>
    string Designation { get; }

    /// <summary> The colour of the system. </summary>
    CommonValueObjects.Color Color { get; }
}

/// <summary>
/// A product of the model being built.
/// </summary>
public interface IExchangeProduct : IExchangePropertyContainer
{
    /// <summary> The instances of other products this product is made of. </summary>
    IReadOnlyList<IExchangeProductInstance> ProductInstances { get; }

    /// <summary> Adds an instance of <paramref name="childProduct"/> to this product. </summary>
    IExchangeProductInstance NewProductInstance(INewExchangeProduct childProduct);
}

/// <summary>
/// A product the model adds to the repository.
/// </summary>
public interface INewExchangeProduct : IExchangeProduct
{
}

/// <summary>
/// A product of the model whose graphics are swept along an axis (a duct, a pipe, a tray).
/// </summary>
public interface IExchangeLinearProduct : INewExchangeProduct
{
    /// <summary> The length of the product. </summary>
    Length Length { get; }

    /// <summary> The profile swept along the axis. </summary>
    LinearProfile Profile { get; }
}

/// <summary>
/// A product already stored in the repository that the model refers to (a floor, a building).
/// </summary>
public interface IExistingExchangeProduct : IExchangeProduct
{
    /// <summary> The identifier of the product in the repository. </summary>
    EvosModelId ProductId { get; }
}

/// <summary>
/// An instance of a product inside another.
/// </summary>
public interface IExchangeProductInstance : IExchangePropertyContainer
{
    /// <summary> The product that holds the instance. </summary>
    IExchangeProduct Owner { get; }

    /// <summary> The product the instance is an instance of. </summary>
    INewExchangeProduct Product { get; }

    /// <summary> The engineering system the instance belongs to, or null. </summary>
    IExchangeSystem? System { get; set; }

    /// <summary> The level (storey instance) of the repository the instance stands on, or null. </summary>
    EvosInstanceRef? Level { get; set; }
}

/// <summary>
/// An engineering system of the model (a discipline's system: lighting, fire alarm ...).
/// </summary>
public interface IExchangeSystem : IExchangePropertyContainer
{
    /// <summary> The designation of the system. </summary>
    string Designation { get; }

    /// <summary> The colour of the system. </summary>
    CommonValueObjects.Color Color { get; }
}

/// <summary>
/// A built exchange model.
/// </summary>
public interface IReadOnlyExchangeModel
{
    /// <summary> The identifier of the project the model was built for. </summary>
    System.Guid ProjectId { get; }

    /// <summary> The products of the model: the new ones and the existing ones it refers to. </summary>
    IReadOnlyList<IReadOnlyExchangeProduct> Products { get; }

    /// <summary> The engineering systems of the model. </summary>
    IReadOnlyList<IReadOnlyExchangeSystem> Systems { get; }
}
