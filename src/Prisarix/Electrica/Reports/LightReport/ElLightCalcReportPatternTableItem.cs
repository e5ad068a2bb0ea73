/*
 * Serializable pattern table item for light calculation report tables, with nothing added to
 * PatternTableItem.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports.LightReport
{
	[ItemSerializable]
	public class ElLightCalcReportPatternTableItem : PatternTableItem
	{
	}
}
