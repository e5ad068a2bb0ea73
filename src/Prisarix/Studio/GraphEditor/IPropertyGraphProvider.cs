using Prisarix.CAE.GraphEditor;

namespace Prisarix.Studio.GraphEditor
{
    /// <summary>
    /// Contravariant in T: a provider for a base class also serves derived types.
    /// </summary>
    public interface IPropertyGraphProvider<in T> where T : class
    {
        /// <summary>
        /// Получает график на заданный объект.
        /// </summary>
        /// <param name="editObject">Объект для отображения</param>
        /// <returns>График для выбранного объекта.</returns>
        GraphItem GetGraph(T editObject);
    }
}
