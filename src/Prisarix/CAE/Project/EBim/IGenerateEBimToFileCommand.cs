/*
 * Declares a parameterless command that writes EBim output to a file and returns nothing.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Project.EBim
{
	public interface IGenerateEBimToFileCommand
	{
		void GenerateEBimToFile();
	}
}
