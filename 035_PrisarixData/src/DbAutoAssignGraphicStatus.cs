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
    /// The names the graphic assignment uses for the same outcomes.
    /// </summary>
    Success = Completed,
    DefaultDatabaseOpenError = DefaultDatabaseUnavailable,
    OpenDefaultDbFileError = DefaultDatabaseUnavailable,
    Cancel = SourceIsDefaultDatabase
}
