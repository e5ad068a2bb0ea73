/*
 * Answers one question about files: whether something exists at a path.
 */
namespace Prisarix.Platform.Application;

public interface IFileService
{
	bool Exists(string path);
}
