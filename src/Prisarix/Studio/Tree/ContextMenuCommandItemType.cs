namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Kind of a context-menu or toolbar command. The parts name the same kind in several ways
	/// (a plain command is Default, Normal, Command, CommandItem, MenuItem or Push); those names
	/// share one value, so every menu converter treats them alike.
	/// </summary>
	public enum ContextMenuCommandItemType
	{
		/// <summary>
		/// A plain command: a menu entry or a toolbar button that runs its click delegate.
		/// </summary>
		Default = 0,

		/// <summary>Same as <see cref="Default"/>.</summary>
		Normal = Default,

		/// <summary>Same as <see cref="Default"/>.</summary>
		Command = Default,

		/// <summary>Same as <see cref="Default"/>.</summary>
		CommandItem = Default,

		/// <summary>Same as <see cref="Default"/>.</summary>
		MenuItem = Default,

		/// <summary>Same as <see cref="Default"/>: a push button.</summary>
		Push = Default,

		/// <summary>
		/// A separator line between commands.
		/// </summary>
		Separator = 1,

		/// <summary>Same as <see cref="Separator"/>.</summary>
		SeparatorItem = Separator,

		/// <summary>
		/// A command that opens its child commands as a drop-down or submenu.
		/// </summary>
		DropDown = 2,

		/// <summary>Same as <see cref="DropDown"/>.</summary>
		Dropdown = DropDown,

		/// <summary>Same as <see cref="DropDown"/>: a toolbar drop-down button.</summary>
		DipDownButton = DropDown,

		/// <summary>Same as <see cref="DropDown"/>.</summary>
		SubMenu = DropDown,

		/// <summary>Same as <see cref="DropDown"/>: a group of commands.</summary>
		CommandGroup = DropDown,

		/// <summary>
		/// A header entry that heads a group of commands.
		/// </summary>
		Hat = 3,
	}
}
