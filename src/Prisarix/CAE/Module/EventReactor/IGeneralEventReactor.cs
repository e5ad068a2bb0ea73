/*
 * Extends IEventReactor with events for jig vertex input and its completion, line split and unite,
 * linking to a target, and moves, erasures and copies of objects, each identified by GlobalId,
 * plus the end of an undo.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.CAE.Module.EventReactor
{
	public interface IGeneralEventReactor : IEventReactor
	{
		event EventHandler<ConnJigInputNextVertexEventArgs> OnConnJigInputNextVertex;

		event Action<GlobalId, GlobalId, GlobalId> LineSplitted;

		event Action<GlobalId, GlobalId, GlobalId> LineUnited;

		/// <summary>
		/// Passes the linked object's GlobalId together with an int.
		/// </summary>
		event Action<GlobalId, int> LinkedToTargetObject;

		event Action<GlobalId[]> ObjectsMoved;

		event Action<GlobalId[]> ObjectsErased;

		event Action<GlobalId[]> ObjectsCopied;

		event Action UndoEnded;

		event Action<Point3d> OnConnJigInputNextVertexCompleted;
	}
}
