namespace Prisarix.Data
{
    /// <summary>
    /// Фильтр объектов, отбирающий строки таблицы при составлении списка серий.
    /// </summary>
    /// <typeparam name="T">Тип объектов таблицы.</typeparam>
    public interface IDbSeriaObjectFilter<in T> : IDbObjectFilter<T>
    {
    }
}
