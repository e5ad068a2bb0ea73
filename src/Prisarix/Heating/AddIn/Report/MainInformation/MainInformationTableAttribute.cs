/*
 * Table attribute that sets MainInformationTableItem as the item type for the table's rows.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

public sealed class MainInformationTableAttribute : DocSchemaTableAttribute
{
	public MainInformationTableAttribute()
	{
		PatternTableItemType = typeof(MainInformationTableItem);
	}
}
