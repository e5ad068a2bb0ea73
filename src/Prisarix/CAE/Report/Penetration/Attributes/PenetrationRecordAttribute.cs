/*
 * Marks a record class as a schema table whose pattern items are PenetrationTableItemType.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.Penetration.Attributes;

internal sealed class PenetrationRecordAttribute : DocSchemaTableAttribute
{
	public PenetrationRecordAttribute()
	{
		PatternTableItemType = typeof(PenetrationTableItemType);
	}
}
