using System.Collections;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Интерфейс описывает коллекцию известных типов предстовлений
    /// для определенных типов документов.
    /// </summary>
	public interface IViewTypes : IEnumerable
    {
        /// <summary>
        /// Lookup by position, from zero up to Count minus one.
        /// </summary>
        IViewType this[int index] { get; }

        int Count { get; }
	}
}
