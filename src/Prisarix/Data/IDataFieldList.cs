namespace Prisarix.Data;

/// <summary>
/// Интерфейс, предоставляющий возможность описания полей данных, которые сохраняются в дополнительной таблице.
/// </summary>
public interface IDataFieldList : IDataFieldRelation
{
    /// <summary>
    /// The same ordering flag as on child fields, used for relations kept in an extra table.
    /// </summary>
    bool IsOrdered { get; set; }
}
