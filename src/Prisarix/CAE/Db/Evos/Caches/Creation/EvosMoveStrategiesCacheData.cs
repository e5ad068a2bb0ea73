using Prisarix.CAE.Db.Evos.Interface;
using System;
using Prisarix.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.CAE.Db.Evos.Caches.Creation;

/// <summary>
/// <para type="description">Данные кэша стратегий перемещения объектов ЭВОС на основе их типов</para>
/// </summary>
internal sealed class EvosMoveStrategiesCacheData
{
    /// <summary>
    /// <para type="description">Конструктор</para>
    /// </summary>
    /// <param name="productPublishers">
    /// <para type="description">Карта 'тип продукта' &lt--&gt 'стратегия перемещенния'</para>
    /// </param>
    /// <param name="productInstancePublishers">
    /// <para type="description">Карта 'тип исполнения продукта' &lt--&gt 'стратегия перемещенния'</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">productInstancePublishers is null</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para type="description">productPublishers is null</para>
    /// </exception>
    /// <seealso cref="IEvosProductInstancePublisher"/>
    /// <seealso cref="IEvosProductPublisher"/>
    /// <seealso cref="ConstantDictionary{TKey,TItem}"/>
    /// <seealso cref="EvosMoveStrategiesCacheData"/>
    public EvosMoveStrategiesCacheData(
        ConstantDictionary<Type, IEvosProductPublisher> productPublishers,
        ConstantDictionary<Type, IEvosProductInstancePublisher> productInstancePublishers)
    {
        // Both maps are required; an empty map is accepted, but a missing one is rejected before
        // any property is set.
        ThrowIf.Argument.IsNull(productInstancePublishers, nameof(productInstancePublishers));
        ThrowIf.Argument.IsNull(productPublishers, nameof(productPublishers));

        // The maps are kept as given. Being constant dictionaries, they cannot be changed through
        // this object.
        ProductPublishers = productPublishers;
        ProductInstancePublishers = productInstancePublishers;
    }
    
    /// <summary>
    /// <para type="description">Карта 'тип продукта' &lt--&gt 'стратегия перемещенния'</para>
    /// </summary>
    /// <seealso cref="IEvosProductPublisher"/>
    /// <seealso cref="ConstantDictionary{TKey,TItem}"/>
    public ConstantDictionary<Type, IEvosProductPublisher> ProductPublishers { get; }

    /// <summary>
    /// <para type="description">Карта 'тип исполнения продукта' &lt--&gt 'стратегия перемещенния'</para>
    /// </summary>
    /// <seealso cref="IEvosProductInstancePublisher"/>
    /// <seealso cref="ConstantDictionary{TKey,TItem}"/>
    public ConstantDictionary<Type, IEvosProductInstancePublisher> ProductInstancePublishers { get; }
}
