using System.IO;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.DwgExploder;

/// <summary>
/// <see cref="IFileHelper"/> over the file system: whole text files in UTF-8.
/// </summary>
[Component]
public sealed class FileHelper : IFileHelper
{
	public void WriteToFile(string path, string content) => File.WriteAllText(path, content);

	public string ReadFromFile(string path) => File.ReadAllText(path);

	public bool Exists(string path) => File.Exists(path);
}
