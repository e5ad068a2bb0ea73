/*
 * Read-only view of vertical canal data: its outgoing traces and canal type.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IFtVertCanalData
	{
		List<IScsTrace> OutTraces { get; }
		ScsCanalTypeEnum CanalType { get; }
	}
}
