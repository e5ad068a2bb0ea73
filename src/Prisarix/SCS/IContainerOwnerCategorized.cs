namespace Prisarix.SCS
{
	/// <summary>
	/// A container owner that names the category its content belongs to, for example the tier of
	/// the gutter a fitting stands on. An empty string means no category.
	/// </summary>
	public interface IContainerOwnerCategorized
	{
		string Category { get; }
	}
}
