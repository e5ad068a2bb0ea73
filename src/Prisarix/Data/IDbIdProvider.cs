namespace Prisarix.Data;

/// <summary>
/// Объект, имеющий идентификатор записи в базе данных.
/// </summary>
public interface IDbIdProvider
{
    /// <summary>
    /// Идентификатор записи в базе данных; отрицательное значение - запись не задана.
    /// </summary>
    int DbId { get; set; }
}
