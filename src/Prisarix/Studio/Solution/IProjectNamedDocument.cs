namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// A document that bears the name of its project: when the workspace is saved under a new
	/// name, such a document is renamed with it and keeps only its own extension, while the other
	/// files keep their names.
	/// </summary>
	public interface IProjectNamedDocument
	{
	}
}
