namespace Prisarix.Data;

/// <summary>
/// Интерфейс, предоставляющий возможность описания полей данных, которые сохраняются в родительской таблице.
/// </summary>
public interface IDataFieldChildren : IDataFieldRelation
{
    /// <summary>
    /// Возвращает или задает признак того, что необходимо создавать дополнительную сущность для сохранения порядка принадлежности элементов.
    /// </summary>
    bool IsOrdered { get; set; }
}
