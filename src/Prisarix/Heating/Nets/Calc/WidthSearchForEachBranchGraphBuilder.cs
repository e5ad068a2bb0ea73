/*
 * Builds the oriented calculation graph of a heating network by breadth-first searches over
 * building model connections: first from the input object to the output object, then from branch
 * points found along built paths. When a search reaches the output, CreateOrientedPath walks the
 * PathInfo chain back, reuses or creates vertices and links each one toward the output. It also
 * stores side branches of new vertices in a heap ordered by distance from the input. Objects seen
 * in each search count as reachable, and the next search starts from the entry the heap yields.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils.Collections;
using Prisarix.Collections.Heap;


namespace Prisarix.Heating.Nets.Calc
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal class WidthSearchForEachBranchGraphBuilder : IHeatingOrientedGraphBuilder
	{
		/// <summary>
		/// Информация о ходе построения графа.
		/// <para oln="">Используется для обратного прохода.</para>
		/// </summary>
		private class PathInfo:System.IComparable
		{
			/// <summary>
			/// Writable because CreateOrientedPath clears it on newly built vertices, so later
			/// branch paths trace back only as far as that vertex.
			/// </summary>
			public PathInfo Parent;
			public readonly IBuildingModelObject ModelObject;
			/// <summary>
			/// Connection point index through which the object was entered; it selects the outgoing
			/// connections and must match any existing vertex's index.
			/// </summary>
			public readonly int BeginCpInd;
			public readonly int LengthFromInput;

			public PathInfo(IBuildingModelObject modelObject, PathInfo parent, int cpInd)
			{
				ModelObject = modelObject;
				Parent = parent;
				BeginCpInd = cpInd;
				// Steps from the input, e.g. input 0 and its neighbour 1; a branch entry continues
				// its vertex's count even after the chain is cut.
				LengthFromInput = parent == null ? 0 : parent.LengthFromInput + 1;
			}

			public int CompareTo(object obj)
			{
				if(!(obj is PathInfo pathObj))
					return 1;
				return LengthFromInput.CompareTo(pathObj.LengthFromInput);
			}
		}

		private readonly IHeatingCalcModelObjectFactory _modelObjectFactory;

		public WidthSearchForEachBranchGraphBuilder(IHeatingCalcModelObjectFactory modelObjectFactory)
		{
			_modelObjectFactory = modelObjectFactory;
		}

		public HtOrientedGraphResult Build(IHeatingCalcNetwork network, IBuildingModelBuilding building)
		{
			var result = new HtOrientedGraphResult();
			var currentNode = new PathInfo(network.InputModel, null, 0);
			var bfsQueue = new Queue<PathInfo>();
			bfsQueue.Enqueue(currentNode);
			var nextObjectsSet = new HashSet<IBuildingModelObject>();
			var nextNodesHeap = new MinHeap<PathInfo>();
			var prevNodes = new HashSet<IBuildingModelObject>();
			using(var engProgressForm = new Studio.Forms.ProgressForm(building.AllObjects.Count))
			{
				engProgressForm.Show();
				engProgressForm.ProgressHeaderText =					
					Platform.Localization.LocalizationManagerExtension.GetLocalizedString<Localization.HtNetsLocalizationDictionary>(
						Localization.HtNetsLocalizationDictionary.ПостроениеРасчетнойМодели);
				engProgressForm.Update();
				while(bfsQueue.Any())
				{
					var currentPathInfo = bfsQueue.Dequeue();
					var node = currentPathInfo.ModelObject;
					prevNodes.Add(node);
					foreach(var connection in node.OutSideConnections(currentPathInfo.BeginCpInd))
					{
						bool findFlag = false;
						var nextObjects = connection.ModelObjects;
						// When the connection has existing elements not yet seen in this search,
						// only those are followed instead of all its objects.
						var existingElements = connection.Elements.Where(elem => elem.ExistWay && !prevNodes.Contains(elem))
							.ToList();
						if(existingElements.Any())
						{
							nextObjects = existingElements;
						}

						foreach(var nextNode in nextObjects)
						{
							if(nextNode == node || !nextNode.ExistWay)
								continue;
							if(!prevNodes.Add(nextNode))
								continue;
							var cpInd = connection.GetObjectCpIndex(nextNode);
							// An object already built as a vertex is not entered again through a
							// different connection point.
							if(result.AllVertices.TryGetValue(nextNode, out var vertex) && vertex.BeginCpInd != cpInd)
								continue;

							var nextNodeInfo = new PathInfo(nextNode, currentPathInfo, cpInd);
							if(nextNode == network.OutputModel)
							{
								foreach(var pathVertex in CreateOrientedPath(result.AllVertices, nextNodeInfo, nextObjectsSet,
															 nextNodesHeap, network)
															.Where(vertex => !result.AllVertices.ContainsKey(vertex.ModelObject)))
								{
									result.AllVertices.Add(pathVertex.ModelObject, pathVertex);
								}
								// Clearing the queue ends this search once the output is reached,
								// even if the path adds no new vertices.
								bfsQueue.Clear();
								findFlag = true;
								break;
							}

							bfsQueue.Enqueue(nextNodeInfo);
						}

						if(findFlag)
							break;
					}

					// A finished search moves its seen objects into ReachableObjects and resets
					// prevNodes, so the next branch search may cross them again.
					if(!bfsQueue.Any())
					{
						foreach(var reachableNode in prevNodes.Where(node => !result.ReachableObjects.Contains(node)))
						{
							result.ReachableObjects.Add(reachableNode);
						}
						prevNodes.Clear();
						if(nextNodesHeap.Count != 0)
						{
							var nextNodeInfo = nextNodesHeap.ExtractDominating();
							// Removing the object from the set lets a later branch queue it again
							// while it is still not a vertex.
							nextObjectsSet.Remove(nextNodeInfo.ModelObject);
							bfsQueue.Enqueue(nextNodeInfo);
						}
					}

					engProgressForm.ProgressValue =
						System.Math.Min(result.AllVertices.Count, engProgressForm.ProgressMaximum);
				}
			}

			return result;
		}

		private IEnumerable<IHeatingCalcModelObject> CreateOrientedPath(
			Dictionary<IBuildingModelObject, IHeatingCalcModelObject> allVertices, PathInfo pathEnd,
			HashSet<IBuildingModelObject> nextObjectsSet, MinHeap<PathInfo> nextNodesHeap, IHeatingCalcNetwork network)
		{
			var pathObject = pathEnd;
			var path = new List<KeyValuePair<IHeatingCalcModelObject, PathInfo>>();
			var cache = new HashSet<IBuildingModelObject>();
			while(pathObject != null)
			{
				if(!allVertices.TryGetValue(pathObject.ModelObject, out var vertex))
				{
					vertex = _modelObjectFactory.CreateVertexByNode(pathObject.ModelObject, network, pathObject.BeginCpInd);
				}

				// A reused vertex entered at another connection point makes the whole path be
				// dropped.
				if(vertex.BeginCpInd != pathObject.BeginCpInd)
					return new List<IHeatingCalcModelObject>();

				path.Add(new KeyValuePair<IHeatingCalcModelObject, PathInfo>(vertex, pathObject));
				cache.Add(pathObject.ModelObject);
				pathObject = pathObject.Parent;
			}

			if(CheckCycle(path))
			{
				return new List<IHeatingCalcModelObject>();
			}

			// The path list runs from the end back to the start, so counting down links each
			// vertex to its neighbour toward the output.
			for(int i = path.Count - 1; i > 0; i--)
			{
				var vertexInfo = path[i];
				vertexInfo.Key.AddChild(path[i - 1].Key);
				if(!allVertices.ContainsKey(vertexInfo.Key.ModelObject))
				{
					vertexInfo.Value.Parent = null;
					if(vertexInfo.Key.ModelObject != pathEnd.ModelObject)
						FindBranches(allVertices, nextObjectsSet, nextNodesHeap, vertexInfo, cache);
				}
				else if(i != path.Count - 1)
				{
					// An existing vertex past the start means the rest of the path toward the
					// output was built earlier.
					break;
				}
			}

			// Existing vertices are included here; Build filters them out before adding.
			return path.Select(pair => pair.Key);
		}
	
		private static void FindBranches(Dictionary<IBuildingModelObject, IHeatingCalcModelObject> allVertices
										 , HashSet<IBuildingModelObject> nextObjects
										 , MinHeap<PathInfo> nextNodesHeap
										 , KeyValuePair<IHeatingCalcModelObject, PathInfo> vertexInfo
										 ,HashSet<IBuildingModelObject> cache)
		{
			foreach(var con in vertexInfo.Key.ModelObject.OutSideConnections(vertexInfo.Key.BeginCpInd))
			{
				foreach(var connectedObj in con.ModelObjects.Where(connectedObj => 
				{
					// Adding to nextObjects inside the filter keeps one heap entry per object
					// until it is extracted.
					return !cache.Contains(connectedObj) && !allVertices.ContainsKey(connectedObj) && connectedObj.ExistWay && nextObjects.Add(connectedObj);
				}))
				{
					var newPath = new PathInfo(connectedObj, vertexInfo.Value, con.GetObjectCpIndex(connectedObj));
					nextNodesHeap.Add(newPath);
				}
			}
		}

		/// <summary>
		/// Reports a cycle when a vertex nearer the end already has a vertex nearer the start as a
		/// child. For example, in path [C, B, A] with A as the start, C already having A as a child
		/// means linking A toward C would close a loop.
		/// </summary>
		private static bool CheckCycle(List<KeyValuePair<IHeatingCalcModelObject, PathInfo>> vertecies)
		{
			for(var i = 0; i < vertecies.Count; i++)
				for(var j = i + 1; j < vertecies.Count; j++)
					if(vertecies[i].Key.ChildrenVertices.Contains(vertecies[j].Key))
						return true;
			return false;
		}
	}
}
