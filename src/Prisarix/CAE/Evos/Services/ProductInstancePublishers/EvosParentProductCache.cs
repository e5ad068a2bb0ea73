using System.Collections.Generic;
using Evos.Api.Model;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Common.Extensions;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers;


    /// <summary>
    /// Реализация кэша продуктов parent-объектов.
    /// </summary>
public sealed class EvosParentProductCache : IEvosParentProductCache
{
    private readonly Dictionary<GlobalId, Entry> _cache = [];

    /// <inheritdoc />
    public void Register(GlobalId parentId, IExchangeProduct product, TransformationMatrix localTransform, bool skipChildInstances = false)
    {
        localTransform.VerifyArgumentIsNotNull(nameof(localTransform));
        product.VerifyArgumentIsNotNull(nameof(product));

        // Registering the same parent again replaces its entry, so the latest product, transform
        // and skip flag win.
        _cache[parentId] = new Entry(product, localTransform, skipChildInstances);
    }

    /// <inheritdoc />
    public bool IsAlreadyPopulated(GlobalId parentId) =>
        _cache.TryGetValue(parentId, out var entry) && entry.SkipChildInstances;

    /// <inheritdoc />
    public bool TryGet(GlobalId parentId, out IExchangeProduct product, out TransformationMatrix localTransform)
    {
        if (_cache.TryGetValue(parentId, out var entry))
        {
            product = entry.Product;
            localTransform = entry.LocalTransform;
            return true;
        }

        // On a miss the out values are null despite their non-nullable types; callers must check
        // the return value before using them.
        product = null!;
        localTransform = null!;
        return false;
    }

    /// <inheritdoc />
    public void Clear() => _cache.Clear();

    /// <summary>
    /// Запись кэша: продукт parent-а и его трансформация.
    /// </summary>
    /// <param name="Product">Вставляемый продукт parent-а (линейный или произвольный).</param>
    /// <param name="LocalTransform">Трансформация parent-а.</param>
    /// <param name="SkipChildInstances">Признак того, что дочерние экземпляры уже созданы.</param>
    /// <remarks>
    /// В Evos позиция продукта внутри parent-а конфигурируется через
    /// <c>EvosFamilies.SpaceGraphicModel.Transformation</c> на <c>IExchangeProductInstance</c>.
    /// </remarks>
    private sealed record Entry(IExchangeProduct Product, TransformationMatrix LocalTransform, bool SkipChildInstances = false);
}
