namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Makes a new element for a collection editor; null when nothing was made (the user cancelled
	/// or the element may not be added).
	/// </summary>
	public delegate IItem ItemCreator();

	/// <summary>
	/// Makes a copy of an element for a collection editor; null when the element cannot be copied.
	/// </summary>
	/// <param name="item">The element to copy.</param>
	public delegate IItem ItemCopier(IItem item);
}
