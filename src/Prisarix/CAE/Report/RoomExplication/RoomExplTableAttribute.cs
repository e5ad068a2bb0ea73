using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.RoomExplication
{
	/// <summary>
	/// Атрибут, обозначающий, что свойство схемы связано с данными таблицы экспликации помешений.
	/// </summary>
	public class RoomExplTableAttribute : DocSchemaTableAttribute
	{
		public RoomExplTableAttribute()
		{
			// Links schema table properties to the template-row item type used by the room
			// schedule.
			PatternTableItemType = typeof(RoomExplPatternTableItem);
		}
	}
}
