using System;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Db.Evos.Attributes;

/// <summary>
/// <para type="description">Аттрибут ЭВОС продукт</para>
/// <para type="description">
/// Маркирует тип <see cref="IEvosProduct"/> указывая по какой стратегии тот,
/// должен экспортироваться и публиковаться
/// </para>
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
public sealed class EvosProductAttribute : Attribute, IEvosMoveStrategyAttribute
{
    /// <param name="moveStrategy">
    /// <para type="description">Стратегия перемещения</para>
    /// </param>
    /// <param name="cacheKeyType">
    /// <para type="description">Тип ключ-основной тип ЭВОС</para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">Тип <paramref name="moveStrategy"/> не является <see cref="IEvosProductPublisher"/></para>
    /// </exception>
    public EvosProductAttribute(Type moveStrategy, Type? cacheKeyType = null)
    {
        // The check runs when the attribute is read through reflection, so a wrong strategy type
        // fails at that first read, for example while the cache is built.
        if (!typeof(IEvosProductPublisher).IsAssignableFrom(moveStrategy))
        {
            throw new ArgumentException(
                $"The provided type '{moveStrategy.FullName}' must implement the '{nameof(IEvosProductPublisher)}' interface.",
                nameof(moveStrategy));
        }

        MoveStrategy = moveStrategy;
        // When null, the cache builder uses the marked type itself as the key.
        CacheKeyType = cacheKeyType;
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
