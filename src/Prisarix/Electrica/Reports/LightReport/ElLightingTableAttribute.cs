/*
 * Schema table attribute for lighting tables, inheriting DocSchemaTableAttribute without changes.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports.LightReport
{
	public class ElLightingTableAttribute : DocSchemaTableAttribute
	{
	}
}
