namespace Prisarix.Data
{
    /// <summary>
    /// Объект базы данных, у которого есть своя единица измерения количества (для
    /// спецификаций: «м», «шт» и т. п.).
    /// </summary>
    public interface IDbUnitOfMeasureProvider
    {
        /// <summary>
        /// Единица измерения
        /// </summary>
        string MeasureUnits { get; }
    }
}
