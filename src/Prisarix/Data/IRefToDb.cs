using System;

namespace Prisarix.Data;

/// <summary>
/// Ссылка на объект базы данных.
/// </summary>
public interface IRefToDb
{
    /// <summary>
    /// Пустой объект базы данных, обозначающий отсутствие ссылки; null, если такого нет.
    /// </summary>
    IDbObject EmptyDbRef { get; }

    /// <summary>
    /// Объект базы данных, на который указывает ссылка; null, если его нет.
    /// </summary>
    IDbObject RefToDb { get; }

    /// <summary>
    /// Тип, экземпляр которого создаётся для новой ссылки того же вида.
    /// </summary>
    Type Type { get; }
}
