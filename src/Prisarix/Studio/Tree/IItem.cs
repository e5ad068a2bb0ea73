using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева.
	/// </summary>
	public interface IItem : ICategoryProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Имя элемента.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Отображаемый текст элемента.
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Описание элемента.
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Изображения узла.
		/// </summary>
		IEnumerable<Enum> Images { get; }

		/// <summary>
		/// Цвет текста узла.
		/// </summary>
		CwColor TextColor { get; set; }

		/// <summary>
		/// Название закладки.
		/// </summary>
		string Tab { get; set; }

		/// <summary>
		/// Приложения, в которых узел виден; null - во всех.
		/// </summary>
		ApplicationTypeEnum[] Application { get; set; }

		/// <summary>
		/// Приложения, в которых узел скрыт.
		/// </summary>
		ApplicationTypeEnum[] ExceptApplication { get; set; }

		/// <summary>
		/// Платформы САПР, на которых узел виден.
		/// </summary>
		CadPlatform CadPlatform { get; set; }

		/// <summary>
		/// Признак видимости узла.
		/// </summary>
		bool IsVisible { get; set; }

		/// <summary>
		/// Признак видимости узла в текущем приложении.
		/// </summary>
		bool IsApplicationVisible { get; }

		/// <summary>
		/// Версия элемента.
		/// </summary>
		int Version { get; }

		/// <summary>
		/// Родительский элемент.
		/// </summary>
		IItemComposite Parent { get; set; }

		/// <summary>
		/// Корневой элемент дерева, в котором находится узел.
		/// </summary>
		IItemComposite MainParent { get; }

		/// <summary>
		/// Путь от корня дерева до узла, составленный из текстов узлов.
		/// </summary>
		string FullPathText { get; }

		/// <summary>
		/// Создаёт копию элемента.
		/// </summary>
		IItem Copy();

		/// <summary>
		/// Освобождает объекты, созданные в методах GetMenuItems.
		/// </summary>
		void OnFree();

		/// <summary>
		/// Узел отображается с чекбоксом.
		/// </summary>
		bool IsCheckable { get; }

		/// <summary>
		/// Категория узла отображается с чекбоксом.
		/// </summary>
		bool IsCategoryCheckable { get; }

		/// <summary>
		/// Состояние чекбокса узла.
		/// </summary>
		bool? IsChecked { get; set; }

		/// <summary>
		/// Возникает после изменения состояния чекбокса.
		/// </summary>
		event EventHandler CheckedChanged;

		/// <summary>
		/// Команды контекстного меню узла.
		/// </summary>
		List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly);

		/// <summary>
		/// Команды контекстного меню для нескольких выбранных узлов.
		/// </summary>
		IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects);

		/// <summary>
		/// Возникает при изменении объекта.
		/// </summary>
		event EventHandler ItemChanged;
	}
}
