/*
 * Defines the row item, table attribute and field attribute for the ring hydraulic table. The
 * attribute's constructor links the table to HeatingRingHydralicTableItem, and
 * BalancingReportRecord marks its columns with the field attribute.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
	[ItemSerializable]
	public sealed class HeatingRingHydralicTableItem : PatternTableItem
	{
		public HeatingRingHydralicTableItem()
		{
		}
	}

	public sealed class HeatingRingHydralicTableAttribute : DocSchemaTableAttribute
	{
		public HeatingRingHydralicTableAttribute()
		{
			PatternTableItemType = typeof(HeatingRingHydralicTableItem);
		}
	}
	public sealed class HeatingHydralicTableFieldAttribute : Reflection.ItemAttribute
	{
	}
}
