namespace Prisarix.Data;

/// <summary>
/// Конвертер данных таблицы; вызывается после загрузки источника данных.
/// </summary>
public interface IDbConverter
{
    /// <summary>
    /// Преобразует данные типизированного источника.
    /// </summary>
    void Convert(IDataTypedSource dataTypedSource);

    /// <summary>
    /// Приоритет выполнения: конвертеры всех таблиц вызываются по возрастанию.
    /// </summary>
    int PriorityLevel { get; }
}
