/*
 * Serializable table item type that MainInformationTableAttribute assigns to table rows.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

[ItemSerializable]
public sealed class MainInformationTableItem : PatternTableItem
{
	public MainInformationTableItem()
	{
	}
}
