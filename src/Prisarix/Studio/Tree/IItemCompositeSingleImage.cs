using System;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева с дочерними элементами, отображаемый одним изображением.
	/// </summary>
	public interface IItemCompositeSingleImage : IItemComposite
	{
		/// <summary>
		/// Изображение узла; null - без изображения.
		/// </summary>
		Enum Image { get; set; }
	}
}
