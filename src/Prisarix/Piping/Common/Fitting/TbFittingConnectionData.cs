/*
 * Extension methods that collect per-thread connection data for a TbFitting from the traces
 * meeting at its main graph node. Both public methods find that node, take the incoming traces at
 * it, and use only those where the node is connection point 0 or 1. GetConnectionData keeps one
 * point per thread, and the first trace seen for a thread wins. GetDrawGraphicSymbolData keeps the
 * last position and layer seen for each thread but gathers every direction, then checks that each
 * thread has a layer.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Fitting
{
	/// <summary>
	/// Drawing input for one thread: its layer, position, and one direction per connecting trace
	/// end.
	/// </summary>
	public sealed class DrawData
	{
		public string Layer;
		public Point3d Position;
		public List<Point3d> ThreadDirections;
		public string ThreadId { get; }

		public DrawData(string threadId, string layer, Point3d position, List<Point3d> threadDirections)
		{
			this.ThreadId = threadId;
			this.Layer = layer;
			this.Position = position;
			this.ThreadDirections = threadDirections;
		}
	}

	public static class TbFittingConnectionDataExtension
	{
		public static Dictionary<string, Point3d> GetConnectionData(this TbFitting fitting)
		{
			GlobalId mainConnectionPoint = GetMainJoint(fitting);
			var traceIds = GetTraces(fitting, mainConnectionPoint);
			var result = new Dictionary<string, Point3d>();

			foreach (var traceId in traceIds)
			{
				int connectionPointIndex = fitting.Net.WoHlGraphIterator.GetCpIndexByNode(mainConnectionPoint, traceId);

				//0 - начало, 1 - конец
				if (connectionPointIndex == 0 || connectionPointIndex == 1)
				{
					if (fitting.Net.OpenObject(traceId) is TbTrace trace)
					{
						foreach (var thread in trace.Threads)
						{
							// A null thread id is keyed as an empty string; Z is replaced with the
							// thread's height at that connection point.
							if (!result.ContainsKey(thread.ThreadId ?? string.Empty))
							{
								Point3d endTracePoint = trace.GetThreadEndPoint(thread.ThreadId, connectionPointIndex, true);
								result.Add(thread.ThreadId ?? string.Empty, new Point3d(endTracePoint.X, endTracePoint.Y, thread.GetHeightByCpIndex(connectionPointIndex)));
							}
						}
					}
				}
			}
			return result;
		}

		public static List<DrawData> GetDrawGraphicSymbolData(this TbFitting fitting)
		{
			GlobalId mainConnectionPoint = GetMainJoint(fitting);
			var traceIds = GetTraces(fitting, mainConnectionPoint);
			{
				var ids = new HashSet<string>();
				var positions = new Dictionary<string, Point3d>();

				var dirs = new Dictionary<string, List<Point3d>>();
				var layers = new Dictionary<string, string>();

				foreach (var traceId in traceIds)
				{
					int connectionPointIndex = fitting.Net.WoHlGraphIterator.GetCpIndexByNode(mainConnectionPoint, traceId);

					//0 - начало, 1 - конец
					if (connectionPointIndex == 0 || connectionPointIndex == 1)
					{
						if (fitting.Net.TryOpenObjectAs<TbTrace>(traceId, out var trace))
						{
							foreach (var thread in trace.Threads)
							{
								// A null thread id becomes "Unknown"; later traces overwrite
								// position and layer, while directions accumulate.
								string threadId = thread.ThreadId ?? "Unknown";
								Point3d endTracePoint = trace.GetThreadEndPoint(thread.ThreadId, connectionPointIndex, false);
								Point3d dir = trace.GetDirection(connectionPointIndex);
								string layer = thread.System?.Layer;

								ids.Add(threadId);
								positions[threadId] = endTracePoint;

								// The direction is negated at a trace end (index 1), e.g. (1,0,0)
								// becomes (-1,0,0).
								dirs.GetOrAdd(threadId, () => new List<Point3d>()).Add(connectionPointIndex == 0 ? dir : dir * -1);

								layers[threadId] = layer;
							}
						}
					}
				}

				var result = new List<DrawData>();
				foreach (var id in ids)
				{
					// Every collected thread must have a non-null system layer, or Guard throws.
					Guard.ThrowIf.Invariant.Failed(id != null, "threadId == null");
					string layer = layers[id];
					Guard.ThrowIf.Argument.IsNull(layer, "layer");

					Point3d position = positions[id];

					var threadDirection = dirs[id];

					Guard.ThrowIf.Argument.IsNull(threadDirection, "threadDirection");
					
					result.Add(new DrawData(id, layer, position, threadDirection));
				}
				return result;
			}
		}

		private static GlobalId[] GetTraces(INetNode fitting, GlobalId nodeId)
		{
			// A null node gives no traces; of the node objects, only the incoming traces are used.
			if (nodeId.IsNull) return System.Array.Empty<GlobalId>();

			fitting.Net.WoHlGraphIterator.GetNodeObjects(out var inTraces, out _, nodeId);

			return inTraces ?? System.Array.Empty<GlobalId>();
		}

		private static GlobalId GetMainJoint(AcadObject fitting)
		{
			// The main node may be a null GlobalId, which GetTraces turns into an empty array.
			fitting.Net.WoHlGraphIterator.GetMainObjectNode(out var mainConnectionPoint, fitting.AcId);
			return mainConnectionPoint;
		}

		private static string GetLayerNameByThreadId(this ISystemSegmentThread thread)
		{
			return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(thread.SystemId).Layer;
		}
	}
}
