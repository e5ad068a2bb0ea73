using System;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Db.Evos.Attributes;

/// <summary>
/// <para type="description">Аттрибут ЭВОС продукт исполнения</para>
/// <para type="description">
/// Маркирует тип <see cref="IEvosProductInstance"/> указывая по какой стратегии тот,
/// должен экспортироваться и публиковаться
/// </para>
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
public sealed class EvosProductInstanceAttribute : Attribute, IEvosMoveStrategyAttribute
{
    /// <param name="moveStrategy">
    /// <para type="description">Стратегия перемещения</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">Тип <paramref name="moveStrategy"/> не является <see cref="IEvosProductInstancePublisher"/></para>
    /// </exception>
    public EvosProductInstanceAttribute(Type moveStrategy)
    {
        // A strategy must implement the product-instance publisher interface, not the product one,
        // because the two caches are kept apart.
        if (!typeof(IEvosProductInstancePublisher).IsAssignableFrom(moveStrategy))
        {
            throw new ArgumentException(
                $"The provided type '{moveStrategy.FullName}' must implement the '{nameof(IEvosProductInstancePublisher)}' interface.",
                nameof(moveStrategy));
        }

        MoveStrategy = moveStrategy;
    }

    /// <summary>
    /// <para type="description">Стратегия перемещения типа ЭВОС продукта</para>
    /// </summary>
    public Type MoveStrategy { get; }

    /// <summary>
    /// <para type="description">Тип ключ-основной тип ЭВОС</para>
    /// </summary>
    public Type? CacheKeyType { get; }
}
