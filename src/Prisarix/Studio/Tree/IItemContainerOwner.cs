using System;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Объект, содержимое которого показывается в дереве дочерними узлами: он именует их
	/// и узнаёт об их добавлении и удалении.
	/// </summary>
	public interface IItemContainerOwner
	{
		/// <summary>
		/// Текст узла в дереве.
		/// </summary>
		string TreeText { get; set; }

		/// <summary>
		/// Изображение узла в дереве; null - без изображения.
		/// </summary>
		Enum Image { get; }

		/// <summary>
		/// Цвет текста узла в дереве.
		/// </summary>
		CwColor TextColor { get; }

		/// <summary>
		/// Имя объекта как элемента содержимого.
		/// </summary>
		string ContentName { get; set; }

		/// <summary>
		/// Имя по умолчанию, к которому при перенумерации содержимого добавляется номер.
		/// </summary>
		string ContentNameDef { get; }

		/// <summary>
		/// Имя, предлагаемое для нового элемента содержимого.
		/// </summary>
		string NewContentName { get; }

		/// <summary>
		/// Признак того, что элементы содержимого перенумеровываются при изменениях.
		/// </summary>
		bool IsRenaming { get; }

		/// <summary>
		/// Вызывается после удаления дочернего элемента.
		/// </summary>
		void OnChildDeleted();

		/// <summary>
		/// Вызывается после добавления дочернего элемента.
		/// </summary>
		void ChildAdded(IItemContainerOwner child);

		/// <summary>
		/// Вызывается после удаления дочернего элемента из содержимого.
		/// </summary>
		void ChildRemoved(IItemContainerOwner child);

		/// <summary>
		/// Вызывается после удаления всего содержимого.
		/// </summary>
		void ChildrenRemoved();

		/// <summary>
		/// Сохраняет объект.
		/// </summary>
		void SaveMe();
	}
}
