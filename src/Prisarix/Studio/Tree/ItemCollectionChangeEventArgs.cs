using System;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Вид изменения коллекции элементов дерева.
	/// </summary>
	public enum ItemCollectionChangeAction
	{
		None,
		Add,
		Added,
		AddRange,
		Insert,
		InsertBeforePrevKey,
		Remove,
		Removed,
		RemoveRange,
		RemoveAll,
		Clear,
		Cleared,
		Set,
		SetItem,
		Replace,
		Changed,
		Move,
		Refresh,
		Reset
	}

	/// <summary>
	/// Данные события изменения коллекции элементов дерева.
	/// </summary>
	public class ItemCollectionChangeEventArgs : EventArgs
	{
		public ItemCollectionChangeEventArgs(ItemCollectionChangeAction action, IItem element = null, int index = -1)
		{
			Action = action;
			Element = element;
			Index = index;
		}

		/// <summary>
		/// Вид изменения.
		/// </summary>
		public ItemCollectionChangeAction Action { get; }

		/// <summary>
		/// Добавленный, вставленный или удалённый элемент; null для очистки и обновления.
		/// </summary>
		public IItem Element { get; }

		/// <summary>
		/// Позиция элемента в коллекции; -1, если позиция не относится к изменению.
		/// </summary>
		public int Index { get; }
	}
}
