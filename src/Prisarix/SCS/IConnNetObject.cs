/*
 * Builds a connection group net and exposes a RebuildConnNet event to subscribers.
 */
using Prisarix.Et;
using System;

namespace Prisarix.SCS
{
	public interface IConnNetObject
	{
		event EventHandler<EventArgs> RebuildConnNet;

		EtConnGroupNet BuildConnNet();
	}
}
