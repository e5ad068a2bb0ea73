/*
 * Defines the row item, table attribute and field attribute for the heating-device heat table.
 * HeatingDevicesHeatReport.CreateSchema registers both attributes, and HeatingDevicesHeatRecord
 * carries them.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;


namespace Prisarix.Heating.AddIn.Report.Hydralic
{
	[ItemSerializable]
	public class HeatingDevicesHeatTableItem : PatternTableItem
	{
		public HeatingDevicesHeatTableItem()
		{
		}
	}

	public class HeatingDevicesHeatTableAttribute : DocSchemaTableAttribute
	{
		public HeatingDevicesHeatTableAttribute()
		{
			PatternTableItemType = typeof(HeatingDevicesHeatTableItem);
		}
	}

	public class HeatingDevicesHeatTableFieldAttribute : ItemAttribute
	{
	}
}
