/*
 * Generates IFC content as a byte array, using options read through an
 * IIfcGeneratorUserOptionsQuery.
 */
namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IGenerateIfcToStreamCommand
	{
		byte[] GenerateIfcToStream(IIfcGeneratorUserOptionsQuery optionsQuery);
	}
}
