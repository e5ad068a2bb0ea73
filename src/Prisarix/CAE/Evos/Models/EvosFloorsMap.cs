/*
 * Keeps two lookups for a publish run. One maps floor objects to their mapping context, the other
 * maps floor products by their ProductId. Adding an existing key replaces the earlier entry, and
 * lookups return null for unknown keys. EnsureEmpty checks only the floor mappings, not the
 * products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model;
using Evos.Api.Model.Identifiers;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.Models;

public sealed class EvosFloorsMap : IEvosFloorsMap
{
    #region Fields

    private readonly Dictionary<object, EvosFloorMappingContext> _mappings = [];
    private readonly Dictionary<EvosModelId, IExistingExchangeProduct> _floorProducts = [];

    #endregion // Fields

    #region Methods

    /// <summary>
    /// Floors are matched by the object's own Equals and GetHashCode, and a null floor makes the
    /// dictionary throw.
    /// </summary>
    public void AddMapping(object floor, EvosFloorMappingContext context)
    {
        _mappings[floor] = context;
    }

    public void AddFloorProduct(IExistingExchangeProduct floorProduct)
    {
        Guard.ThrowIf.Argument.IsNull(floorProduct);
        // A second product with the same ProductId overwrites the first.
        _floorProducts[floorProduct.ProductId] = floorProduct;
    }

    public IExistingExchangeProduct? GetFloorProduct(EvosModelId modelId)
    {
        return _floorProducts.GetValueOrDefault(modelId);
    }

    public EvosFloorMappingContext? GetFloorMapping(object floor)
    {
        return _mappings.GetValueOrDefault(floor);
    }

    /// <summary>
    /// Throws if any floor mapping exists, so a run can verify it starts without leftover mappings.
    /// </summary>
    public void EnsureEmpty()
    {
        if (_mappings.Any())
        {
            throw new Exception("FloorsMap is not empty");
        }
    }

    #endregion // Methods
}
