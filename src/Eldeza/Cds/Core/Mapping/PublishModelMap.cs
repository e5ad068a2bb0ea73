/*
 * Builds the product maps for a publish model, links each product instance map to the maps of its
 * product and system, and then indexes the family descriptions by id.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Model.Publish;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class PublishModelMap
{
    public IPublishModel PublishModel { get; }

    private readonly ProductsMap _productsMap = new ProductsMap();

    public PublishModelMap(IPublishModel publishModel)
    {
        Guard.ThrowIf.Argument.IsNull(publishModel);

        PublishModel = publishModel;

        // Using one ProductsMap means that a linear product and the graphic product it refers to
        // share a single ProductMap.
        Products = publishModel.Products.Select(_productsMap.GetOrAdd).ToList();

        // ToDictionary throws if the same CDS product is listed twice.
        var productDictionary = Products.ToDictionary(p => p.CdsProduct);

        Products.ForEach(p => p.MapProductForProductInstance(productDictionary));
        
        FamilyDescriptions = publishModel.FamilyDescriptions.Select(fd => new FamilyDescriptionMap(fd))
            .ToDictionary(f => f.Id);
    }

    /// <summary>
    /// Продукты публикации
    /// </summary>
    public IReadOnlyList<ProductMap> Products { get; }

    /// <summary>
    /// Описатели продуктов публикации.
    /// </summary>
    public IReadOnlyDictionary<FamilyFacadeId, FamilyDescriptionMap> FamilyDescriptions { get; }
}
