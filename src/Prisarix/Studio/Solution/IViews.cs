using System.Collections;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Создается объектом, который реализует IDocument для отображения
    /// данных. Используется для сбора статистирской информации.
    /// </summary>
	public interface IViews : IEnumerable
	{
        /// <summary>
        /// Lookup by position among the document's open views.
        /// </summary>
        IView this[int index] { get; }

        int Count { get; }
	}
}
