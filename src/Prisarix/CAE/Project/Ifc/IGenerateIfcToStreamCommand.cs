/*
 * Contract for generating IFC content as a byte array, using cancellable progress and an options
 * query.
 */
using Prisarix.Studio.Forms;
using Prisarix.IfcTools;

namespace Prisarix.CAE.Project.Ifc;

public interface IGenerateIfcToStreamCommand
{
    byte[] GenerateIfcToStream(IProgressShowerWithCancel progressShower, IIfcGeneratorUserOptionsQuery optionsQuery);
}
