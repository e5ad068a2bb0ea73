/*
 * Builds a Dijkstra search over the net's joints and collects its trace segments. Call Initialize
 * before DoDijkstra, because the search uses the joints captured by the last Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Nets;

namespace Prisarix.Acad.Net
{
	/// <summary>
	/// Представляет доступ к работе с алгоритмом Дейкстры.
	/// </summary>
	internal sealed class ModelNetDijkstra : IModelNetDijkstra
	{
		private readonly IAcadNet _net;
		/// <summary>
		/// Алгоритм Дейкстры
		/// </summary>
		public DijkstraAlgorithm Algorithm { get; private set; } = new DijkstraAlgorithm();

		/// <summary>
		/// Сегменты трассы
		/// </summary>
		public List<ITraceSegment> DijTraceSegments { get; } = new List<ITraceSegment>();

		public ModelNetDijkstra(IAcadNet net)
		{
			Guard.ThrowIf.Argument.IsNull(net, "net");
			_net = net;
		}

		/// <summary>
		/// Проинициализировать алгоритм данными
		/// </summary>
		public void Initialize()
		{
			// A new algorithm instance is made each time, so joints from an earlier load do not
			// carry over into the new graph.
			Algorithm = new DijkstraAlgorithm();
			DijTraceSegments.Clear();

			// Joints with no linked nodes are left out of the graph.
			var dijJoints = _net.ModelObjects.Nodes.OfType<IDijkstraJoint>().Where(dijkstraJoint => dijkstraJoint.Nodes.Count > 0).ToList();
			DijTraceSegments.AddRange(_net.ModelObjects.Nodes.OfType<ITraceSegment>());

			Algorithm.Init(dijJoints);
		}

		public DijkstraResult DoDijkstra(IDijkstraJoint startJoint, object filterObject = null)
		{
			// Objects added to the net after Initialize stay invisible here until Initialize runs
			// again.
			return Algorithm.DoDijkstra(startJoint, filterObject);
		}
	}
}
