/*
 * Describes a text item with a three-state check (true, false, null) and checkable children.
 */
using System.Collections.Generic;

namespace Prisarix.Kit.CheckableItem
{
	public interface ICheckableItem
	{
		string Text { get; }
		bool? IsChecked { get; set; }
		IEnumerable<ICheckableItem> CheckableChildren { get; }
	}
}
