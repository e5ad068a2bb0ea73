using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// A view type is also an item type and is linked to the document types it can display.
	/// </summary>
	public interface IViewType : IItemType
	{
		/// <summary>
		/// Возвращает коллекцию типов документов, к которым может
		/// быть применено это представление.
		/// </summary>
		IDocumentTypeCollection DocTypes { get; }

		/// <summary>
		/// Создает представление для указанного объекта.
		/// </summary>
		IView CreateInstance(IDocument document);
	}
}
