/*
 * Tracks how one CDS product instance is matched to a repository product instance, together with
 * the product maps for its product and its optional system.
 * ProductMap.MapProductForProductInstance sets the product and system maps, and
 * ProductInstanceMapper sets the repository instance on a match or resets it otherwise.
 */
using System;
using Eldeza.Api.Model.Cds;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class ProductInstanceMap : BaseMap<ICdsProductInstance>
{
    private ProductMap? _productMap;
    private ProductMap? _systemMap;
    private IProductInstance? _productInstance;

    public ProductInstanceMap(ICdsProductInstance cdsProductInstance) : base(cdsProductInstance)
    {
        Guard.ThrowIf.Argument.IsNull(cdsProductInstance);
        CdsProductInstance = cdsProductInstance;
    }

    /// <summary>
    /// Throws until MapProduct has run, which happens while the publish model map is built.
    /// </summary>
    public ProductMap Product => _productMap ?? throw new NullReferenceException();

    public ProductMap? System => _systemMap;

    public IProductInstance ProductInstance => _productInstance ?? throw new NullReferenceException();

    public ICdsProductInstance CdsProductInstance { get; }
    public override bool IsMapped => _productInstance != null;

    public void Map(IProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);

        _productInstance = productInstance;
    }

    public void MapProduct(ProductMap productMap)
    {
        Guard.ThrowIf.Argument.IsNull(productMap);

        _productMap = productMap;
    }

    public void MapSystem(ProductMap systemMap)
    {
        Guard.ThrowIf.Argument.IsNull(systemMap);

        _systemMap = systemMap;
    }

    /// <summary>
    /// Clears only the matched repository instance; the product and system maps taken from the
    /// publish model stay in place.
    /// </summary>
    public override void ResetMap()
    {
        base.ResetMap();
        _productInstance = null;
    }
}
