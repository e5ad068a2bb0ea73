/*
 * Runs the product mapper over every product of a publish model map. Products without key
 * properties produce a notice on the output, but their match is still attempted.
 */
using Eldeza.Api.Model.Cds;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Mapping;

using Evos.Api.Model.Output;
using Eldeza.ModelsRepository.Products;

internal sealed class PublishModelMapper : IPublishModelMapper
{
    private readonly IProductMapper _productMapper;
    private readonly IResultOutput _output;

    public PublishModelMapper(IProductMapper productMapper, IResultOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(output);
        Guard.ThrowIf.Argument.IsNull(productMapper);

        _productMapper = productMapper;
        _output = output;
    }

    public void Map(RepositoryWriteAccess connection, PublishModelMap publishModel, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(publishModel);
        Guard.ThrowIf.Argument.IsNull(connection);

        foreach (var productMap in publishModel.Products)
        {
            if (productMap.CdsProduct.KeyProperties.Values.IsEmpty())
            {
                _output.ToOutput($"Не заданы ключевые свойства {productMap}");
            }

            // The boolean result is not used here, so whether a product matched is left in its
            // ProductMap's IsMapped state.
            _productMapper.TryMap(connection, productMap, propertyMapper);
        }

    }
}
