namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// An item that stands for an object: a document, a type, a property.
	/// </summary>
	/// <typeparam name="T">Type of the object.</typeparam>
	public interface IObjectProvider<out T>
	{
		/// <summary>
		/// The object the item stands for.
		/// </summary>
		T Object { get; }
	}
}
