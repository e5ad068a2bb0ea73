using System;

namespace Prisarix.Data.DataModel;

/// <summary>
///     Исключение, вызываемое при невозможности загрузить таблицы
/// </summary>
public sealed class CantLoadTablesException : Exception
{
    #region Конструкторы

    /// <summary>
    /// Only the message is passed on. No inner exception is kept.
    /// </summary>
    public CantLoadTablesException(string message)
        : base(message)
    {
    }

    #endregion
}
