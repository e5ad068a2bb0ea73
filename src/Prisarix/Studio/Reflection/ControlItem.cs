using System;
using Prisarix.Studio.Attributes;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Представляет структуру с информацией о Studio-элементе
	/// </summary>
	public class ControlItem
	{
		/// <summary>
		/// Инициализирует структуру.
		/// </summary>
		/// <param name="ca">
		/// <see cref="ControlAttribute"/>
		/// </param>
		public ControlItem(ControlAttribute ca)
		{
			// The localized name must contain a backslash; otherwise Substring receives -1 and
			// throws.
			string path = Platform.Localization.LocalizationManager.Localize(ca.Name);
			string name = path.Substring(path.LastIndexOf('\\') + 1);
			string parent = path.Substring(0, path.LastIndexOf('\\'));
			Name = name;
			// Ampersands are stripped from Name only for main menu items; Caption keeps the raw
			// last segment.
			if (parent.StartsWith("MainMenu"))
				Name = Name.Replace("&", string.Empty);
			// Rebuilds the full path, e.g. "MainMenu\File\&Save" becomes Name "MainMenu\File\Save"
			// and Caption "&Save".
			Name = parent + "\\" + Name;
			Caption = name;
			Parent = parent;
			Init(ca);
		}

		/// <summary>
		/// Подпрограмма инициализации полей объекта
		/// </summary>
		/// <param name="ca">
		/// <see cref="ControlAttribute"/>
		/// </param>
		protected void Init(ControlAttribute ca)
		{
			// Shared by both constructors so derived items copy the same attribute fields after
			// setting their names.
			Tag = ca.Tag;
			Image = ca.Image;
			CommandType = ca.CommandType;
			ControlType = ca.ControlType;
			Index = ca.Index;
			Assembly = ca.Assembly;
		}
		/// <summary>
		/// Полное имя Studio-элемента, включая всех его родителей
		/// </summary>
		/// <example>
		/// Имя команды открытия документа - File\Open
		/// Имя Studio-команды, помещенной на стандартную панель инструментов -
		/// ToolBar\Standard\File\Open
		/// </example>
		public string Name { get; set; }

		/// <summary>
		/// Отображаемая пользователю подпись
		/// </summary>
		public string Caption { get; set; }
		public string Parent { get; set; }
		public object Image { get; set; }
		public int Index { get; set; }
		public object Tag { get; set; }
		public Type ControlType { get; set; }
		public Type CommandType { get; set; }

		public System.Reflection.Assembly Assembly { get; set; }

		/// <summary>
		/// Инициализирует объект
		/// </summary>
		protected ControlItem()
		{
		}
	}
}
