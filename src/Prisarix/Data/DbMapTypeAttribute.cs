using System;
using Prisarix.Common.Guard;
using Prisarix.Reflection;

namespace Prisarix.Data;

/// <summary>
/// Атрибут, который определяет, что к типу данного свойства, либо класса, нужно проводить маппирование.
/// После данной операции, для приведенного типа, будет строиться таблица в базе данных, также
/// будут существовать методы для получения данных из данной таблицы, а также для записи в БД.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class DbMapTypeAttribute : ItemAttribute
{
    /// <summary>
    /// Конструктор, определяющий тип БД, в которой проиходит маппинг.
    /// </summary>
    /// <param name="type">Тип.</param>
    /// <exception cref="ArgumentNullException">Если <paramref name="type"/> имеет значение <b>null</b>.</exception>
    public DbMapTypeAttribute(Type type)
    {
        // A null type throws before anything is assigned, so DbType is never null.
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));
        DbType = type;
    }

    /// <summary>
    /// Возвращает тип, который будет использоваться в выбранной БД.
    /// </summary>
    public Type DbType { get; }
}
