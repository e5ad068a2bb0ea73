using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Объект-владелец узла дерева, добавляющий свои команды в контекстное меню узла и в панель
	/// инструментов окна состава.
	/// </summary>
	public interface IContainerMenuItemsProvider
	{
		/// <summary>
		/// Команды объекта; строятся заново при каждом вызове.
		/// </summary>
		List<ContextMenuCommandItem> GetMenuItems();
	}
}
