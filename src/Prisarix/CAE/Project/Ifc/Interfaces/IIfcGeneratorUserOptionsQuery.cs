/*
 * Queries options for an IfcProjectInfo, returning a bool, and separately exposes a FilePath
 * string.
 */
using Prisarix.IfcTools;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcGeneratorUserOptionsQuery
	{
		bool QueryOptions(IfcProjectInfo projectInfo);
		string FilePath { get; }
	}
}
