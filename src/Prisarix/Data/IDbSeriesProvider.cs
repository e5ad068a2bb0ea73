namespace Prisarix.Data
{
    /// <summary>
    /// Объект базы данных, принадлежащий серии.
    /// </summary>
    public interface IDbSeriesProvider
    {
        /// <summary>
        /// Название серии объекта.
        /// </summary>
        string DbSeries { get; }
    }
}
