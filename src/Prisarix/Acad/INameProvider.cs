namespace Prisarix.Acad
{
    /// <summary>
    /// Объект, у которого есть обозначение (имя), по которому его ищут и сопоставляют
    /// с другими объектами (кеш обозначений, подбор входов и выходов сетей).
    /// </summary>
    public interface INameProvider
    {
        /// <summary>
        /// Обозначение объекта.
        /// </summary>
        string Name { get; }
    }
}
