/*
 * Tells the DbId editor which record type to offer for a cord by returning that cord's DbIdType;
 * the constructor rejects a null cord.
 */
using System;
using Prisarix;
using Prisarix.Data.UI;

namespace Prisarix.SCS;

/// <summary>
/// Выбор DbId-тип для кабеля
/// </summary>
public class ScsCordDbIdSelector : IObjectTypeSelector
{
    private readonly ScsCord _cord;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ScsCordDbIdSelector(ScsCord cord)
    {
        Guard.ThrowIf.Argument.IsNull(cord, nameof(cord));

        _cord = cord;
    }

    public Type SelectType()
    {
        return _cord.DbIdType;
    }
}
