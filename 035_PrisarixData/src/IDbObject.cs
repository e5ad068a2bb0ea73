namespace Prisarix.Data;

/// <summary>
/// Объект, хранимый в базе данных.
/// </summary>
public interface IDbObject
{
    /// <summary>
    /// Наименование объекта в базе данных.
    /// </summary>
    string DbName { get; set; }
}
