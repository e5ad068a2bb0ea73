namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// The document types the studio knows, each found by its object type.
	/// </summary>
	public interface IDocumentTypeCollection : IItemTypes<IDocumentType>
	{
	}
}
