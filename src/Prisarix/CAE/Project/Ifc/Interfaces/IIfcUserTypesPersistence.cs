/*
 * Declares Save and ReloadMapping, two parameterless operations with no return value.
 */
namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcUserTypesPersistence
	{
		void Save();

		void ReloadMapping();
	}
}
