using System.Collections.Generic;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Same lookup shape as IDocuments, but typed as an enumerable of projects.
    /// </summary>
    public interface IProjects : IEnumerable<IProject>
    {
        /// <summary>
        /// Возвращает проект по указанному индексу.
        /// </summary>
        IProject this[int index] { get; }
        
        /// <summary>
        /// Возвращающяет проект с указанным именем.
        /// </summary>
        IProject this[string name] { get; }

        /// <summary>
        /// Возвращает кол-во проектов в коллекции.
        /// </summary>
        int Count { get; }
    }
}
