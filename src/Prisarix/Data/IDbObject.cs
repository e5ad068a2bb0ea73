namespace Prisarix.Data;

/// <summary>
/// Объект, хранимый в базе данных.
/// </summary>
public interface IDbObject : IDbIdProvider
{
    /// <summary>
    /// Наименование объекта в базе данных.
    /// </summary>
    string DbName { get; set; }

    /// <summary>
    /// Наименование объекта для показа пользователю.
    /// </summary>
    string DbTitle { get; }

    /// <summary>
    /// Признак того, что объект сейчас загружается из базы или сохраняется в неё.
    /// </summary>
    bool IsDbSerialization { get; set; }

    /// <summary>
    /// Объект данных, из которого загружен объект; null, если объект не из базы.
    /// </summary>
    IDataObject DataObject { get; set; }

    /// <summary>
    /// Задаёт пустой объект своего типа, обозначающий отсутствие ссылки.
    /// </summary>
    void SetEmptyObject(IDbObject emptyObject);
}
