namespace Prisarix.ASU.Assistant
{
	/// <summary>
	/// The specification the user added to the project tree: its name and the file the name points at.
	/// </summary>
	/// <param name="Name">The specification's name in the project tree, untrimmed.</param>
	/// <param name="File">The path of the file the specification points at, untrimmed; empty when the file is not named.</param>
	public sealed record SpecificationDocument(string Name, string File);
}
