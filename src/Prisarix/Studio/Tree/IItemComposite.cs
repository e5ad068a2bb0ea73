using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева, содержащий дочерние элементы.
	/// </summary>
	public interface IItemComposite : IItem
	{
		/// <summary>
		/// Дочерние элементы.
		/// </summary>
		IItemCollection<IItem> Children { get; }

		/// <summary>
		/// Дочерние элементы группируются по категориям.
		/// </summary>
		bool IsCategorized { get; set; }

		/// <summary>
		/// Возникает после изменения <see cref="IsCategorized"/>.
		/// </summary>
		event EventHandler IsCategorizedChanged;

		/// <summary>
		/// Дочерние элементы сортируются.
		/// </summary>
		bool IsSorted { get; set; }

		/// <summary>
		/// Создаёт копию элемента, с дочерними элементами или без них.
		/// </summary>
		IItemComposite Copy(bool copyChildren);

		/// <summary>
		/// Непосредственные дочерние элементы типа T.
		/// </summary>
		List<T> GetChildren<T>() where T : class;

		/// <summary>
		/// Дочерние элементы типа T на всех уровнях вложенности.
		/// </summary>
		List<T> GetChildrenRecursively<T>() where T : class, IItem;
	}
}
