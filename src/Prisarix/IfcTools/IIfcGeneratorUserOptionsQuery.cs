/*
 * Contract for querying IFC generation options for project info, then exposing the chosen file
 * path and version.
 */
using Prisarix.CAE.Project.Ifc;

namespace Prisarix.IfcTools;

public interface IIfcGeneratorUserOptionsQuery
{
    bool QueryOptions(IfcProjectInfo projectInfo);
    string FilePath { get; }
    IfcSupportVersions IfcVersion { get; }
}
