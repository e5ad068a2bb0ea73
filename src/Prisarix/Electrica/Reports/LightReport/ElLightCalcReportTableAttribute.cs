/*
 * Table attribute that gives the tables it marks ElLightCalcReportPatternTableItem as their
 * pattern table item type.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports.LightReport
{
	public class ElLightCalcReportTableAttribute : DocSchemaTableAttribute
	{
		public ElLightCalcReportTableAttribute() => PatternTableItemType = typeof(ElLightCalcReportPatternTableItem);
	}
}
