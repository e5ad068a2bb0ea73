/*
 * Generates IFC to a file and returns a path string that OpenCreatedFile accepts.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IGenerateIfcToFileCommand
	{
		string GenerateIfcToFile();

		void OpenCreatedFile(string path);
	}
}
