/*
 * Event data carrying a single master-slave object, set once in the constructor.
 */
using System;

namespace Prisarix.Acad
{
	public sealed class SlaveCollectionChangedEventArgs : EventArgs
	{
		public SlaveCollectionChangedEventArgs(IAcadMasterSlaveObject obj) => Object = obj;

		public IAcadMasterSlaveObject Object { get; }
	}
}
