namespace Prisarix.Data;

/// <summary>
/// Назначает графику по умолчанию объектам источника данных, у которых её нет.
/// </summary>
public interface IDbSourceAutoAssignGraphic
{
    /// <summary>
    /// Можно ли назначать графику объектам источника (источник по умолчанию сам себе не
    /// назначает).
    /// </summary>
    bool CanAssignGraphic(IDataSource dataSource);

    /// <summary>
    /// Назначает графику объектам источника; <paramref name="includeTablesWithoutDefaults"/>
    /// включает таблицы без образцов по умолчанию.
    /// </summary>
    DbAutoAssignGraphicResult AssignGraphic(IDataSource dataSource, bool includeTablesWithoutDefaults);
}
