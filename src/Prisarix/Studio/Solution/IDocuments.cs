using System.Collections;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Интерфейс реализует коллекцию документов.
    /// </summary>
	public interface IDocuments : IEnumerable
    {
        /// <summary>
        /// Lookup by position; the string indexer looks up by document name.
        /// </summary>
        IDocument this[int index] { get; }
        
        /// <summary>
        /// Возвращающяет документ с указанным именем.
        /// </summary>
        IDocument this[string name] { get; }

        /// <summary>
        /// Возвращает кол-во документов в коллекции.
        /// </summary>
        int Count { get; }
	}
}
