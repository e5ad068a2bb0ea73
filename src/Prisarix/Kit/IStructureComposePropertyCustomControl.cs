/*
 * A control that is given an object, raises PropertyChanged and has a read-only switch.
 */
using System;

namespace Prisarix.Kit
{
	public interface IStructureComposePropertyCustomControl
	{
		void SelectObject(object itemObject);

		event EventHandler<EventArgs> PropertyChanged;

		bool IsReadOnly { get; set; }
	}
}
