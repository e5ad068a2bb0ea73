namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Decides whether the property is shown in the grid.
    /// </summary>
    public interface IFilterPropertyProvider
    {
        /// <summary>
        /// Видимо ли это свойство объекта
        /// </summary>
        bool Visible { get; }
    }
}
