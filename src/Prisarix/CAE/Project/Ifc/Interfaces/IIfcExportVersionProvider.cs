/*
 * Supplies the current IfcSupportVersions value through a read-only CurrentVersion property.
 */
namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcExportVersionProvider
	{
		IfcSupportVersions CurrentVersion { get; }
	}
}
