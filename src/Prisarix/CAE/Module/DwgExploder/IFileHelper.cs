/*
 * Reads, writes and checks the existence of text files by path.
 */
namespace Prisarix.CAE.Module.DwgExploder;

public interface IFileHelper
{
	void WriteToFile(string path, string content);

	string ReadFromFile(string path);

	bool Exists(string path);
}
