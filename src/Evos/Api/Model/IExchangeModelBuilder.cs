using System.Collections.Generic;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.Identifiers;
using Evos.Api.Model.Output;
using Prisarix.Common.ValueObjects.Common;

namespace Evos.Api.Model;

/// <summary>
/// Builds an exchange model: its products, their instances, systems and graphics.
/// </summary>
public interface IExchangeModelBuilder
{
    /// <summary> Adds the graphics of products. </summary>
    IExchangeGraphicsBuilder GraphicsBuilder { get; }

    /// <summary> Adds a new product. </summary>
    INewExchangeProduct NewProduct();

    /// <summary>
    /// Adds <paramref name="graphic"/> to <paramref name="product"/>, as
    /// <see cref="IExchangeGraphicsBuilder.AddGraphicToProductAsInstance"/> does.
    /// </summary>
    IExchangeProductInstance AddGraphic(INewExchangeProduct product, MeshGraphic graphic);

    /// <summary> Adds a new linear product of <paramref name="length"/> and <paramref name="profile"/>. </summary>
    IExchangeLinearProduct NewLinearProduct(Length length, LinearProfile profile);

    /// <summary> The product of the repository of id <paramref name="productId"/>, added the first time it is asked for. </summary>
    IExistingExchangeProduct GetOrAddExistingProduct(EvosModelId productId);

    /// <summary> Adds an engineering system. </summary>
    IExchangeSystem NewSystem(string designation, CommonValueObjects.Color color);

    /// <summary> Builds the model; the result carries the checks' findings. </summary>
    OperationResult<IReadOnlyExchangeModel> Build();
}

/// <summary>
/// Adds graphics to the products of a model being built.
/// </summary>
public interface IExchangeGraphicsBuilder
{
    /// <summary>
    /// Adds <paramref name="graphic"/> to <paramref name="product"/> as an instance of a new graphics product.
    /// </summary>
    IExchangeProductInstance AddGraphicToProductAsInstance(INewExchangeProduct product, MeshGraphic graphic);

    /// <summary>
    /// Adds each of <paramref name="graphics"/> to <paramref name="product"/> as an instance of a graphics product,
    /// one a graphic and in the same order; graphics of equal hash share one graphics product.
    /// </summary>
    IReadOnlyList<IExchangeProductInstance> AddGraphicParts(INewExchangeProduct product, IReadOnlyList<HashedMeshGraphic> graphics);
}
