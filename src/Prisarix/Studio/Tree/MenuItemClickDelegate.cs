namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Handler of a click on a context-menu command.
	/// </summary>
	/// <param name="eventArgs">The items the command applies to and the tree it was called from.</param>
	public delegate void MenuItemClickDelegate(MenuItemClickEventArgs eventArgs);
}
