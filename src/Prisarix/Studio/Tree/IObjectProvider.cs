namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// An item that stands for an object: a document, a type, a property.
	/// </summary>
	/// <typeparam name="T">Type of the object.</typeparam>
	public interface IObjectProvider<T>
	{
		/// <summary>
		/// The object the item stands for; the reflection that makes the item sets it.
		/// </summary>
		T Object { get; set; }
	}
}
