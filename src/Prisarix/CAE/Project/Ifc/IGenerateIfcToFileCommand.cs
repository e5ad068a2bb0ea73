/*
 * Contract for generating IFC to a file with cancellable progress and opening the created file.
 */
using Prisarix.Studio.Forms;

namespace Prisarix.CAE.Project.Ifc;

public interface IGenerateIfcToFileCommand
{
    string GenerateIfcToFile(IProgressShowerWithCancel progressShower);
    void OpenCreatedFile(string path);
}
