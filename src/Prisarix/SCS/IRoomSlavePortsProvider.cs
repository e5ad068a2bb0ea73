/*
 * Read-only list of slave port objects; IAppShellResolver.RoomSlavePorts returns the same list
 * type.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IRoomSlavePortsProvider
	{
		List<IAcadObject> Ports
		{
			get;
		}
	}
}
