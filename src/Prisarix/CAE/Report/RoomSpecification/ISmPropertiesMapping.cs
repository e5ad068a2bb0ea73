/*
 * Returns an SmPropertiesMap for a document schema name, and IsMap reports a boolean flag.
 */
using Prisarix.CAE.Report.RoomSpecification.PropertiesMap;

namespace Prisarix.CAE.Report.RoomSpecification
{
	public interface ISmPropertiesMapping
	{
		SmPropertiesMap GetPropertiesMap(string docSchemaName);

		bool IsMap();
	}
}
