/*
 * Marks a strategy class with the data types it serves. DbDefaultGraphicConvertStrategyProvider
 * reads DbTypes to register one instance per type.
 */
using System;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Атрибут стратегии получения графика
/// </summary>
public class DbDefaultGraphicStrategyAttribute: Attribute
{
    #region Конструкторы

    public DbDefaultGraphicStrategyAttribute(Type dbType)
    {
        // A single type is wrapped in a one-element array.
        DbTypes = new[] { dbType };
    }

    public DbDefaultGraphicStrategyAttribute(Type[] dbTypes)
    {
        DbTypes = dbTypes;
    }

    #endregion

    #region Защита

    public Type[] DbTypes { get; }

    #endregion

}
