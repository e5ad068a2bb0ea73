namespace Prisarix.Data;

/// <summary>
/// Статус автоматического назначения графической информации.
/// </summary>
public enum DbAutoAssignGraphicStatus
{
    /// <summary>
    /// Завершено успешно.
    /// </summary>
    Completed = 0,
    /// <summary>
    /// Не доступен источник данных по умолчанию.
    /// </summary>
    DefaultDatabaseUnavailable = 1,
    /// <summary>
    /// Источник данных для назначения является источником по умолчанию.
    /// </summary>
    SourceIsDefaultDatabase = 2,
    /// <summary>
    /// Назначение выполнено: то же, что <see cref="Completed"/>.
    /// </summary>
    Success = Completed,
    /// <summary>
    /// Назначение не выполнялось, так как источник является источником по умолчанию: то же, что
    /// <see cref="SourceIsDefaultDatabase"/>.
    /// </summary>
    Cancel = SourceIsDefaultDatabase,
    /// <summary>
    /// Не удалось открыть источник данных по умолчанию: то же, что
    /// <see cref="DefaultDatabaseUnavailable"/>.
    /// </summary>
    DefaultDatabaseOpenError = DefaultDatabaseUnavailable,
    /// <summary>
    /// Не удалось открыть файл источника данных по умолчанию: то же, что
    /// <see cref="DefaultDatabaseUnavailable"/>.
    /// </summary>
    OpenDefaultDbFileError = DefaultDatabaseUnavailable
}
