/*
 * Get builds a new list on each call, naming five assemblies through one known type each. If two
 * of these types share an assembly, the list still holds both entries.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Objects.Opening;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public static class ScsSpecificationSchemaAssemblies
	{
		public static List<Assembly> Get()
		{
			return new List<Assembly>
			{
				typeof(DbOpeningElement).Assembly,
				typeof(AcadOpeningKit).Assembly,
				typeof(IAcadNetFactory).Assembly,
				typeof(CadLayerService).Assembly,
				typeof (ScsWorkPlace).Assembly
			};
		}
	}
}
